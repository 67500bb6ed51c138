/*
 * Sets the per-user data folders and XML file paths under the application-data folder that the
 * document classes read and write, and creates those folders when they are missing. It also reads
 * and writes plain-text link files of 'id|flag|path' lines. The static constructor runs
 * CheckSavePath the first time any member is used, so the folders exist before any caller opens a
 * file in them. GetLinkData reads a link file once and then deletes it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows;
using System.Windows.Resources;
using Talretec.Base.Type;
using Lannelia.AlbumMaker.Model;
using Lannelia.AlbumMaker.DataLogic;

namespace Lannelia.AlbumMaker.Filter
{
    sealed class DocumentInfo
    {
        public static readonly String SaveDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TALRETEC\Utils\AlbumMaker";
        public static readonly String TempSaveDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TALRETEC\Utils\AlbumMaker\Temp";
        /// <summary>
        /// LinkFileDir ends with a backslash, so a link file name is appended directly with no
        /// separator, unlike the SaveDir-based paths, which add their own.
        /// </summary>
        public static readonly String LinkFileDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TALRETEC\Utils\Temp\";
        /// <summary>
        /// One settings instance is shared. WriterSettings sets Indent and NewLineChars on it on
        /// every get and returns that same object to each Save in AlbumDocument and
        /// CatalogDocument.
        /// </summary>
        private static XmlWriterSettings settings = new XmlWriterSettings();

        public static String SetupFilePath { get { return SaveDir + @"\Setup.xml"; } }
        public static String CatalogFilePath { get { return SaveDir + @"\Catalog.xml"; } }
        public static String AlbumFilePath { get { return SaveDir + @"\Album.xml"; } }
        public static String LayoutFilePath { get { return SaveDir + @"\Layout.xml"; } }

        static DocumentInfo()
        {
            // The bool result is ignored here. If a folder cannot be created, the failure shows up
            // later, when a file in it is opened.
            CheckSavePath();
        }

        public static XmlWriterSettings WriterSettings
        {
            get
            {
                settings.Indent = true;
                settings.NewLineChars = Environment.NewLine;
                return settings;
            }
        }

        /// <summary>
        /// 데이터 파일 저장 디렉터리가 있는지 검사한다.
        /// 없다면 생성한다.
        /// </summary>
        public static bool CheckSavePath()
        {
            // Folders are handled in the order SaveDir, TempSaveDir, LinkFileDir. The first
            // creation that throws makes the method return false, and the remaining folders are
            // not attempted.
            if (!Directory.Exists(SaveDir))
            {
                try
                {
                    Directory.CreateDirectory(SaveDir);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            if (!Directory.Exists(TempSaveDir))
            {
                try
                {
                    Directory.CreateDirectory(TempSaveDir);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            if (!Directory.Exists(LinkFileDir))
            {
                try
                {
                    Directory.CreateDirectory(LinkFileDir);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 연계 데이터를 불러온다.
        /// </summary>
        public static Dictionary<String, String> GetLinkData(String linkFileName)
        {
            ///연계 데이터가 저장된 스트링이 저장됨
            Dictionary<String, String> list = new Dictionary<String, String>();

            ///전체 경로
            /// -- 파일 이름 + 키값
            String path = (LinkFileDir + linkFileName);

            // A missing file gives null, while a file with no qualifying lines gives an empty
            // dictionary, so callers must tell the two apart. An existing file is deleted after it
            // is read, so a second call for the same name returns null.
            if (!File.Exists(path))
            {
                return null;
            }

            ///읽어낸 string
            string lineText = string.Empty;
            ///읽어낸 고유 id
            string lineText_id = string.Empty;
            ///읽어낸 로컬파일 주소
            string lineText_loc = string.Empty;
            string lineText_isSaveImage = string.Empty;
            using (StreamReader reader = new StreamReader(path, System.Text.Encoding.UTF8))
            {
                // Each line needs at least three '|'-separated fields. A shorter line makes the
                // index access throw IndexOutOfRangeException, and the exception leaves the file
                // undeleted.
                while (reader.Peek() >= 0)
                {
                    lineText = reader.ReadLine();      // 한 줄 씩 읽기
                    lineText_id = lineText.Split('|')[0];      // 앞의 번호 부분을 분리해서 String 형에 담는다.
                    lineText_isSaveImage = lineText.Split('|')[1];
                    lineText_loc = lineText.Split('|')[2];
                    // Example: the lines "a|1|x.jpg", "a|1|y.jpg" and "b|0|z.jpg" give {a: x.jpg}.
                    // The second "a" is skipped because its key is already in the dictionary, and
                    // "b" is skipped because its flag is not "1".
                    if (!list.ContainsKey(lineText_id) && "1".Equals(lineText_isSaveImage))    ///같은 키는 제외하고
                    {
                        list.Add(lineText_id, lineText_loc);
                    }
                }
            }

            ///데이터를 얻으면 파일은 즉시 삭제
            File.Delete(path);

            return list;
        }

        /// <summary>
        /// 정렬대로 path를 링크파일로 저장..
        /// </summary>
        /// <param name="linkFileName"></param>
        /// <param name="ids"></param>
        public static void SaveLinkData(String linkFileName, IList<String> ids)
        {
            // Overwrites any existing link file (append is false) in UTF-8. It writes one line per
            // id, in list order, with the path looked up through
            // CatalogTransaction.Instance.GetImagePath.
            using (StreamWriter writer = new StreamWriter(LinkFileDir + linkFileName, false, System.Text.Encoding.UTF8))
            {
                string imagePath = string.Empty;
                foreach (String id in ids)
                {
                    imagePath = CatalogTransaction.Instance.GetImagePath(id);
                    // Every line gets flag 0, and GetLinkData keeps only lines flagged "1". A file
                    // written here therefore yields no entries if it is read back unchanged.
                    writer.WriteLine(id + @"|0|" + imagePath);     ///삽입 여부를 판단하기 위해서 1이면 특성 선택인것으로 판단.
                }
            }
        }

        /// <summary>
        /// 정렬대로 path를 링크파일로 저장..
        /// </summary>
        /// <param name="linkFileName"></param>
        /// <param name="orderAndPaths"></param>
        public static void SaveLinkData(String linkFileName, Dictionary<String, String> orderAndPaths)
        {
            // Uses the same line format as the other overload, with the path taken from the
            // dictionary. Line order follows the dictionary's key enumeration.
            using (StreamWriter writer = new StreamWriter(LinkFileDir + linkFileName, false, System.Text.Encoding.UTF8))
            {
                string tmp = string.Empty;
                foreach (String id in orderAndPaths.Keys)
                {
                    writer.WriteLine(id + @"|0|" + orderAndPaths[id]);     ///삽입 여부를 판단하기 위해서 1이면 특성 선택인것으로 판단.
                }
            }
        }

    }
}
