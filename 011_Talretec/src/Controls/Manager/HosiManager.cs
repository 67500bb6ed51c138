// Stand-in for the client of the product's cloud file service (HOSI): no server is reachable here, so every link is refused.
using System;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Cloud file client the virtual file system uses. The service is not part of this build:
    /// it gives no file id for a link, so the VFS opens the link as an ordinary path, and locks,
    /// downloads and uploads report failure.
    /// </summary>
    public sealed class HosiManager : IProtocolManager, IDisposable
    {
        public HosiManager(string versionName, string cultureName, string serverUrl)
        {
            this.VersionName = versionName;
            this.CultureName = cultureName;
            this.ServerUrl = serverUrl;
        }

        public string VersionName { get; private set; }

        public string CultureName { get; private set; }

        public string ServerUrl { get; private set; }

        public void ConnectProtocol(string url, ref string fileId)
        {
            fileId = string.Empty;
        }

        public bool LockFile(string fileId)
        {
            return false;
        }

        public void UnLockFile(string filePath)
        {
        }

        public bool GetDownloadFile(string fileId, string folderPath)
        {
            return false;
        }

        public string GetFilePath(string fileId)
        {
            return null;
        }

        public void AutoPutFile(string filePath)
        {
        }

        public bool UploadFile(string filePath, string copyFilePath)
        {
            return false;
        }

        public void DeleteFile(string filePath)
        {
        }

        public void Dispose()
        {
        }
    }
}
