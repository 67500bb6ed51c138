// Stand-in for the engine's cloud-storage session client (TalretecOfficeModule): no provider can be reached here, so no session is ever found.
using System;

namespace TalretecOfficeModule
{
    /// <summary>
    /// Session of one cloud storage service. Sign-in happens in the provider's own web page, which
    /// is out of reach, so the client loads but never finds a signed-in account.
    /// </summary>
    public class TalretecCloudServiceUtilProxy : IDisposable
    {
        private readonly CloudServiceType serviceType;
        private bool protocolLoaded;
        private string accountId;

        public TalretecCloudServiceUtilProxy(CloudServiceType serviceType)
        {
            this.serviceType = serviceType;
        }

        /// <summary>
        /// Loads the client for the service; a proxy made for no service has none to load.
        /// </summary>
        public bool InitProtocolModule()
        {
            protocolLoaded = serviceType != CloudServiceType.Undefined;
            return protocolLoaded;
        }

        /// <summary>
        /// Whether a signed-in session of the service exists.
        /// </summary>
        public bool FindSession()
        {
            return protocolLoaded && accountId != null;
        }

        /// <summary>
        /// Whether the item at <paramref name="url"/> exists in the signed-in account.
        /// </summary>
        public bool IsExistItem(string url)
        {
            return FindSession() && !string.IsNullOrEmpty(url);
        }

        public string GetAccountId()
        {
            return accountId ?? string.Empty;
        }

        public void Logout()
        {
            accountId = null;
        }

        public void Dispose()
        {
            protocolLoaded = false;
        }
    }
}
