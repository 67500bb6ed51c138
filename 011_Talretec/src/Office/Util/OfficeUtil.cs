using System;
using System.Diagnostics;
using System.IO;
using Talretec.Controls;

namespace Talretec.Office.Util
{
    /// <summary>
    /// The office programs' links out: help, feedback, the product's web pages, opening a document
    /// of another office program, and showing a saved PDF.
    /// </summary>
    public static class OfficeUtil
    {
        public static void DoHelp(Talretec.Controls.Engine engine)
        {
            HelpUtil.DoHelp(engine);
        }

        public static void DoUserFeedback(Talretec.Controls.Engine engine, string versionNum)
        {
            HelpUtil.DoUserFeedback(engine, versionNum);
        }

        public static void DoHomepage(Talretec.Controls.Engine engine)
        {
            OpenUrl(GetAppInfo(engine, "HomepageUrl"));
        }

        public static void DoOnline(Talretec.Controls.Engine engine)
        {
            OpenUrl(GetAppInfo(engine, "OnlineUrl"));
        }

        public static void DoBuyProduct(Talretec.Controls.Engine engine)
        {
            OpenUrl(GetAppInfo(engine, "BuyProductUrl"));
        }

        public static void DoMyPageMeltevan(Talretec.Controls.Engine engine)
        {
            OpenUrl(GetAppInfo(engine, "MyPageUrl"));
        }

        public static void DoBugBoard(Talretec.Controls.Engine engine, string url)
        {
            OpenUrl(url);
        }

        /// <summary>
        /// Starts a new document of another office program: an empty file of the type
        /// (docType is its extension, ".cell", ".hwdt") opened with the program registered for it.
        /// </summary>
        public static bool OpenOfficeFile(Talretec.Controls.Engine engine, string docType, int index = 0, bool isReadOnly = false, bool isTemplate = false)
        {
            if (string.IsNullOrEmpty(docType))
            {
                return false;
            }

            string ext = docType.StartsWith(".") ? docType : "." + docType;
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
            File.WriteAllBytes(path, new byte[0]);
            return Start(path);
        }

        /// <summary>
        /// Shows a saved PDF with the viewer registered for PDF files.
        /// </summary>
        public static void OpenPdfFile(Talretec.Controls.Engine engine, string path)
        {
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                Start(path);
            }
        }

        private static string GetAppInfo(Talretec.Controls.Engine engine, string key)
        {
            return engine == null || engine.Framework == null ? null : engine.Framework.GetAppInfo(key);
        }

        private static void OpenUrl(string url)
        {
            Uri uri;
            if (!string.IsNullOrEmpty(url) && Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                Start(uri.AbsoluteUri);
            }
        }

        private static bool Start(string target)
        {
            try
            {
                Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
                return true;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return false;
            }
        }
    }
}
