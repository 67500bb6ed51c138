/*
 * Describes one downloadable app and fetches its setup program into the shared temp download
 * folder. AppInfo only carries strings that callers set. AppsDownloadClient copies the target's
 * UpdateURL into the inherited download state and names the local file Product + "_Setup.exe"
 * under AppDownloadDir. It then runs the inherited DownloadClient steps in order: PrepareFile,
 * PrepareDownload, then DownloadToFile, checking AppData.IsDownloadAbort between them.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows;
using System.Windows.Interop;

using Talretec.Controls.Manager;

using Microsoft.Win32;

namespace Talretec.Controls.AppDownload
{
    public class AppInfo
    {
        private string m_currentVersion;
        private string m_updateVersion;
        private string m_updateUrl;
        private string m_Index;
        private string m_product = "";
        public AppInfo()
        {
        }

        public string Product
        {
            get { return m_product; }
            set { m_product = value; }
        }
        public string UpdateURL
        {
            get { return m_updateUrl; }
            set { m_updateUrl = value; }
        }
        public string UpdateVersion
        {
            get { return m_updateVersion; }
            set { m_updateVersion = value; }
        }
        public string CurrentVersion
        {
            get { return m_currentVersion; }
            set { m_currentVersion = value; }
        }
        public string DownloadIndex
        {
            get { return m_Index; }
            set { m_Index = value; }
        }
    }

    public class AppsDownloadClient : DownloadClient
    {
        private AppInfo m_target;

        /// <summary>
        /// With a null target the inherited target URL is left as the base set it, and DownloadApps
        /// later returns null without touching any file.
        /// </summary>
        public AppsDownloadClient(AppInfo target) : base(null)
        {
            if (target != null)
            {
                m_targetUrl = target.UpdateURL;
            }

            m_target = target;
        }
        public bool Complete
        {
            get
            {
                // Only the file's existence is checked, so any file with that name counts whatever
                // its size; for Product "HCell" the file looked for is HCell_Setup.exe.
                if (File.Exists(Path.Combine(AppInfoConstants.AppDownloadDir, m_target.Product + "_Setup.exe")))
                    return true;
                else
                    return false;
            }
        }

        public HttpStatusCode? DownloadApps(AppData data)
        {
            if (m_target == null)
                return null;

            if (data.IsDownloadAbort == true)
                return null;

            string downLoadPath = Path.Combine(AppInfoConstants.AppDownloadDir, m_target.Product + "_Setup.exe");
            m_localFilePath = downLoadPath;
            m_downloadOption = DownloadOption.OverwriteFile;

            long localFileSize = 0;
            long targetFileSize = 0;

            PrepareFile(out localFileSize);

            if (data.IsDownloadAbort == true)
                return null;

            // A null status stops here before any progress is reported; otherwise this status, not
            // a result of DownloadToFile, is what the caller gets back.
            HttpStatusCode? resultCode = PrepareDownload(localFileSize, ref targetFileSize);

            if (!resultCode.HasValue)
                return null;

            if (data.IsDownloadAbort == true)
                return null;

            // Resets the Total progress to 0 of 100 before the transfer starts.
            LauncherManager.ProgressValue(data, 0, 100, DownloadProgressType.Total);
            DownloadToFile(data, out targetFileSize);

            return resultCode;
        }
    }
}
