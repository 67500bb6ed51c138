/*
 * Works with files kept under a per-user folder, LocalApplicationData\Temp\TalretecVfs\. It
 * recognizes paths inside that folder and splits the part after it into storage, path and
 * file-name segments, and makes a title form of it. It spots a "dooray" marker in URL queries and
 * paths. It also copies files and deletes a file together with its containing folder. All path
 * matching is plain, case-sensitive substring or segment work on the text, with no checks against
 * the file system.
 */
using System;
using System.IO;
using System.Web;

namespace Talretec.Util
{
    public static class VfsUtils
    {
        /// <summary>
        /// The numeric values 0, 1 and 2 are used directly as indexes into the backslash-separated
        /// segments after VfsTempPath.
        /// </summary>
        public enum DirectoryStyle
        {
            StorageName,
            StoragePath,
            FileName
        };

        public enum VfsType
        {
            /// <summary>
            /// Its value is 0, so IsHosiProtocol and IsVfsStorage return 0 on a match and -1 when
            /// nothing matches.
            /// </summary>
            HOSI_Dooray // dooray integration
        };

        /// <summary>
        /// Format template; {0} is the local application data folder, e.g.
        /// C:\Users\x\AppData\Local\Temp\TalretecVfs\.
        /// </summary>
        public static readonly String TempPath = @"{0}\Temp\TalretecVfs\";
        public static readonly String CopyDirectory = @"\temp\";

        /// <summary>
        /// Recomputed on every read; DoNotVerify returns the folder path without checking or
        /// creating it.
        /// </summary>
        public static String VfsTempPath
        {
            get { return String.Format(TempPath, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify)); }
        }

        public static String StoragePath(String storageName)
        {
            return String.Format(TempPath, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), storageName);
        }

        /// <summary>
        /// A case-sensitive substring test, so the path must contain the exact VfsTempPath text,
        /// trailing backslash included.
        /// </summary>
        public static bool IsVfsFile(String filePath)
        {
            if (!String.IsNullOrEmpty(filePath) && filePath.Contains(VfsTempPath) == true)
                return true;
            return false;
        }

        public static int IsHosiProtocol(String url)
        {
            if (String.IsNullOrEmpty(url))
                return -1;

            // A relative or malformed string throws UriFormatException here rather than returning
            // -1.
            Uri uri = new Uri(url);
            if (uri == null)
                return -1;

            var query = HttpUtility.ParseQueryString(uri.Query);
            // Matches only the exact lowercase value: "…?type=dooray" returns 0, while
            // "type=Dooray" returns -1.
            if (query != null && query.Get("type") != null && query.Get("type").Equals("dooray"))
                return (int)VfsType.HOSI_Dooray;

            return -1;
        }

        public static int IsVfsStorage(String path)
        {
            if (!String.IsNullOrEmpty(path) && path.Contains("dooray\\") == true)
                return (int)VfsType.HOSI_Dooray;
            return -1;
        }

        public static String ConvertToStorage(String path)
        {
            return ConvertToFileProperty(path, DirectoryStyle.StorageName);
        }

        /// <summary>
        /// For VfsTempPath + "box\docs\a.txt" the segments are box, docs and a.txt, so StorageName
        /// gives "box", StoragePath "docs" and FileName "a.txt". With only "box\a.txt", FileName
        /// asks for index 2 of two segments and gets String.Empty. A path outside VfsTempPath also
        /// gives String.Empty.
        /// </summary>
        public static String ConvertToFileProperty(String path, DirectoryStyle toProperty)
        {
            if (IsVfsFile(path) == true)
            {
                String[] directorys = path.Substring(VfsTempPath.Length).Split('\\');
                if ((int)toProperty < directorys.Length)
                    return directorys[(int)toProperty];
            }

            return String.Empty;
        }

        public static String ConvertToTitlePath(String path)
        {
            // VfsTempPath + "box\a.txt" becomes " box/a.txt": the prefix becomes a single space
            // and backslashes become slashes. Other paths are returned unchanged.
            if (IsVfsFile(path) == true)
                return path.Replace(VfsTempPath, " ").Replace("\\", "/");
            return path;
        }

        /// <summary>
        /// Creates the target folder if needed and overwrites an existing file. Any exception makes
        /// the method return false.
        /// </summary>
        public static Boolean CopyFile(String sourcePath, String targetPath, String fileName)
        {
            try
            {
                var sourcePathFile = Path.Combine(sourcePath, fileName);
                var targetPathFile = Path.Combine(targetPath, fileName);

                Directory.CreateDirectory(targetPath);
                File.Copy(sourcePathFile, targetPathFile, true);

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// After removing the file, deletes its whole containing folder recursively, along with any
        /// other files in it. Errors are swallowed.
        /// </summary>
        public static void DeleteFile(String filePath)
        {
            if (String.IsNullOrEmpty(filePath))
                return;

            try
            {
                if (File.Exists(filePath) == true)
                    File.Delete(filePath);

                String storagePath = Path.GetDirectoryName(filePath);
                if (Directory.Exists(storagePath) == true)
                    Directory.Delete(storagePath, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
