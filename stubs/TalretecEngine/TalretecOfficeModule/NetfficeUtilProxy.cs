// Stand-in for the engine's Netffice online-drive client (TalretecOfficeModule): the service is out of reach, so no session is ever valid.
using System;

namespace TalretecOfficeModule
{
    /// <summary>
    /// Client of the Netffice online drive. The sign-in service cannot be reached here: the client
    /// loads, but there is never a valid session, so every drive lookup finds nothing.
    /// </summary>
    public class NetfficeUtilProxy : IDisposable
    {
        private bool protocolLoaded;
        private string accountName;
        private string driveUrl;

        public bool IsUsable()
        {
            return true;
        }

        public bool InitProtocolModule()
        {
            protocolLoaded = true;
            return protocolLoaded;
        }

        /// <summary>
        /// Whether the current session is valid: 1 when it is, 0 otherwise.
        /// </summary>
        public int IsSessionValid()
        {
            return protocolLoaded && accountName != null ? 1 : 0;
        }

        /// <summary>
        /// Whether a session exists for the drive URL of the signed-in account.
        /// </summary>
        public bool FindSessionByNetfficeDriveUrl()
        {
            return accountName != null && driveUrl != null;
        }

        /// <summary>
        /// Whether the drive is a customer's own server rather than the public service.
        /// </summary>
        public bool IsCustomNetffice()
        {
            return false;
        }

        public string GetAccountName()
        {
            return accountName ?? string.Empty;
        }

        public string GetNetfficeDriveUrl()
        {
            return driveUrl ?? string.Empty;
        }

        public NetfficeDriveItemProxy GetNetfficeDriveRootItem()
        {
            return new NetfficeDriveItemProxy(GetNetfficeDriveUrl());
        }

        /// <summary>
        /// Whether <paramref name="filePath"/> exists in drive folder <paramref name="driveIndex"/>:
        /// 1 when it does, 0 otherwise.
        /// </summary>
        public int FileExists(string driveIndex, string filePath)
        {
            return IsSessionValid() == 1 && !string.IsNullOrEmpty(filePath) ? 1 : 0;
        }

        public void NetfficeLogout()
        {
            accountName = null;
            driveUrl = null;
        }

        public void Dispose()
        {
            protocolLoaded = false;
        }
    }

    /// <summary>
    /// One item of the Netffice drive, addressed by its URL.
    /// </summary>
    public class NetfficeDriveItemProxy
    {
        private readonly string urlPath;

        public NetfficeDriveItemProxy(string urlPath)
        {
            this.urlPath = urlPath ?? string.Empty;
        }

        public string GetUrlPath()
        {
            return urlPath;
        }
    }
}
