/*
 * Builds the default file name offered when saving a slide document. MakeNewFileName picks a rule
 * from the current path. A document with no path takes its first slide title, or else its document
 * title, trimmed to a valid name. Paths flagged by HslPathUtil as slide-prev, autosave or backup
 * files keep only their bare name. Read-only files get a numbered copy path in the same folder.
 * Other paths are kept as they are. Last, the string-table slide extension is added when the name
 * has none.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Talretec.Controls;
using Hsl.Define;
using Hsl.Util;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
    class SaveActorUtil {
        /// <summary>
        /// Example: a new document whose first slide is titled "Plan: Q3" gives "Plan" wherever ':'
        /// is an invalid file-name character, and then gets the slide extension.
        /// </summary>
        public static string MakeNewFileName(HslFrame frame, string docFilePath, bool isReadOnly) {
            string fileName = docFilePath;
            if (string.IsNullOrEmpty(fileName)) {
                string firstPageTitle = frame.GetSlidePageTitle(0, true);
                if (string.IsNullOrEmpty(firstPageTitle)) {
                    fileName = frame.GetDocumentTitle();
                } else {
                    fileName = firstPageTitle;
                }
                fileName = GetValidFileName(fileName);
            }
            else if (IsSaveAsNeededFileFormat(fileName)) {
                // Directory and extension are both dropped here, so only the bare name comes back
                // before the slide extension is added below.
                fileName = Path.GetFileNameWithoutExtension(fileName);
            }
            else if (isReadOnly) {
                fileName = GetReadOnlyPathName(fileName);
            }

            // Only names without an extension get one. A name with a dot, such as "v1.2", already
            // counts as having an extension and is left alone.
            if (!Path.HasExtension(fileName)) {
                string fileExt = HslApp.StringManager.GetString("IDS_SlideFileExt", false);
                fileName = Path.ChangeExtension(fileName, fileExt);
            }
            return fileName;
        }

        /// <summary>
        /// Keeps at most the first 100 characters, then cuts at the first invalid file-name or path
        /// character. A name that begins with such a character becomes empty.
        /// </summary>
        private static string GetValidFileName(string fileName) {
            string ret = null;
            const int max = 100;
            if (fileName.Length > max)
                ret = fileName.Substring(0, max);
            else
                ret = fileName;

            StringBuilder builder = new StringBuilder();
            // Both invalid character sets are joined and escaped into a single regex character
            // class.
            builder.AppendFormat("{0}{1}", new string(Path.GetInvalidFileNameChars()), new string(Path.GetInvalidPathChars()));
            Regex reg = new Regex(string.Format("[{0}]", Regex.Escape(builder.ToString())));
            var match = reg.Match(ret);
            if (match.Success) {
                ret = ret.Substring(0, match.Index);
            }
            return ret;
        }

        /// <summary>
        /// Null is never treated as a save-as format. Otherwise the result is true when any of the
        /// five HslPathUtil checks matches.
        /// </summary>
        private static bool IsSaveAsNeededFileFormat(string filePath) {
            if (filePath == null)
                return false;

            return HslPathUtil.IsSlideFilePrev(filePath)
                || HslPathUtil.IsAutoSaveFile(filePath)
                || HslPathUtil.IsAutoSaveFile7x(filePath)
                || HslPathUtil.IsBackupFile(filePath)
                || HslPathUtil.IsBackupFile7x(filePath);
        }

        /// <summary>
        /// Builds "&lt;dir&gt;/&lt;header&gt; &lt;name&gt;&lt;ext&gt;" using the string-table
        /// header. While that file exists, it tries "&lt;name&gt;[1]", "&lt;name&gt;[2]" and so on,
        /// and returns the first free path. Example: with "H a.x" and "H a[1].x" both present, the
        /// result is "&lt;dir&gt;/H a[2].x".
        /// </summary>
        private static string GetReadOnlyPathName(string filePath) {
            string fileHeader = HslApp.StringManager.GetString("IDS_CloneFileHeader", false);
            string directory = Path.GetDirectoryName(filePath);
            string fileOnlyName = Path.GetFileNameWithoutExtension(filePath);
            string fileExt = Path.GetExtension(filePath);
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("{0}/{1} {2}{3}", directory, fileHeader, fileOnlyName, fileExt);
            string ret = builder.ToString();
            int count = 1;
            FileInfo fileInfo = new FileInfo(ret);
            while(fileInfo.Exists) {
                builder.Clear(); //避免老是释放内存
                builder.AppendFormat("{0}/{1} {2}[{3}]{4}", directory, fileHeader, fileOnlyName, count++, fileExt);
                ret = builder.ToString();
                fileInfo = new FileInfo(ret);
            }
            return ret;
        }
    }
}
