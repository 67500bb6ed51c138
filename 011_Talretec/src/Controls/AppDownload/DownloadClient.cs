using System;
using System.IO;
using System.Net;
using Talretec.Controls.Manager;

namespace Talretec.Controls.AppDownload
{
    /// <summary>
    /// How a download treats a local file that already exists.
    /// </summary>
    public enum DownloadOption
    {
        OverwriteFile,
        ResumeFile
    }

    /// <summary>
    /// Decimal places of the progress the launcher shows for a download.
    /// </summary>
    public static class DownloadProgressType
    {
        /// <summary>
        /// Whole percent of the whole file.
        /// </summary>
        public const int Total = 0;
    }

    /// <summary>
    /// Downloads one file over HTTP into m_localFilePath, in chunks, reporting progress to the
    /// launcher and stopping when the user aborts.
    /// </summary>
    public abstract class DownloadClient
    {
        private const int BufferSize = 64 * 1024;

        protected string m_targetUrl;
        protected string m_localFilePath;
        protected DownloadOption m_downloadOption;

        protected DownloadClient(string targetUrl)
        {
            this.m_targetUrl = targetUrl;
            this.m_downloadOption = DownloadOption.OverwriteFile;
        }

        /// <summary>
        /// Makes the local file ready: with OverwriteFile an existing file is deleted. Gives the
        /// size already on disk (0 when starting over).
        /// </summary>
        protected void PrepareFile(out long localFileSize)
        {
            localFileSize = 0;
            string folder = Path.GetDirectoryName(this.m_localFilePath);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            if (!File.Exists(this.m_localFilePath))
                return;

            if (this.m_downloadOption == DownloadOption.OverwriteFile)
                File.Delete(this.m_localFilePath);
            else
                localFileSize = new FileInfo(this.m_localFilePath).Length;
        }

        /// <summary>
        /// Asks the server for the file's size. Returns the HTTP status, or null when the server
        /// could not be reached.
        /// </summary>
        protected HttpStatusCode? PrepareDownload(long localFileSize, ref long targetFileSize)
        {
            if (string.IsNullOrEmpty(this.m_targetUrl))
                return null;

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.m_targetUrl);
                request.Method = "HEAD";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    targetFileSize = response.ContentLength;
                    return response.StatusCode;
                }
            }
            catch (WebException e)
            {
                HttpWebResponse response = e.Response as HttpWebResponse;
                return response != null ? response.StatusCode : (HttpStatusCode?)null;
            }
            catch (UriFormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// Downloads the file (from the end of a partial file when resuming). False when it was
        /// aborted or failed; downloadedSize is what the local file holds afterwards.
        /// </summary>
        protected bool DownloadToFile(AppData data, out long downloadedSize)
        {
            downloadedSize = File.Exists(this.m_localFilePath) ? new FileInfo(this.m_localFilePath).Length : 0;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.m_targetUrl);
                if (this.m_downloadOption == DownloadOption.ResumeFile && downloadedSize > 0)
                    request.AddRange(downloadedSize);
                else
                    downloadedSize = 0;

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(this.m_localFilePath, downloadedSize > 0 ? FileMode.Append : FileMode.Create, FileAccess.Write))
                {
                    long total = downloadedSize + response.ContentLength;
                    byte[] buffer = new byte[BufferSize];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (data != null && data.IsDownloadAbort)
                            return false;

                        output.Write(buffer, 0, read);
                        downloadedSize += read;
                        if (total > 0)
                            LauncherManager.ProgressValue(data, downloadedSize, total, DownloadProgressType.Total);
                    }
                }

                return true;
            }
            catch (WebException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
