// Stand-in for the sign-in step of the cloud storage services: no provider can be reached here, so signing in never opens a session.
using System.Net.NetworkInformation;
using Talretec.Controls;
using TalretecOfficeModule;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Sign-in helpers the open/save dialogs of the cloud storage services use before they look
    /// for a session.
    /// </summary>
    public static class CloudServiceUtil
    {
        /// <summary>
        /// Whether this machine has a network connection to reach the service with; without one
        /// sign-in is not offered.
        /// </summary>
        public static bool CheckInternetConnected(Talretec.Controls.Engine engine, TalretecCloudServiceUtilProxy util)
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Offers the service's sign-in; false when no session was opened (none can be here).
        /// </summary>
        public static bool SignInCloudService(Talretec.Controls.Engine engine, CloudServiceType serviceType)
        {
            return false;
        }
    }
}
