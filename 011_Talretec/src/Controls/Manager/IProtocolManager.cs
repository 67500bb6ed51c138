namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Client of the cloud file service behind the virtual file system: it turns a cloud link
    /// into a local copy, keeps the server file locked while it is open and uploads saves.
    /// </summary>
    public interface IProtocolManager
    {
        /// <summary>
        /// Asks the server for the file of a cloud link; its id comes back in fileId (empty when
        /// the link is refused).
        /// </summary>
        void ConnectProtocol(string url, ref string fileId);

        bool LockFile(string fileId);

        void UnLockFile(string filePath);

        /// <summary>
        /// Downloads the file into the folder; false when it fails.
        /// </summary>
        bool GetDownloadFile(string fileId, string folderPath);

        /// <summary>
        /// Local path of the downloaded copy of the file.
        /// </summary>
        string GetFilePath(string fileId);

        /// <summary>
        /// Marks the local copy for upload on every save.
        /// </summary>
        void AutoPutFile(string filePath);

        bool UploadFile(string filePath, string copyFilePath);

        /// <summary>
        /// Forgets the tracking record of a local copy.
        /// </summary>
        void DeleteFile(string filePath);
    }
}
