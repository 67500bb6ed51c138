// Stand-in for the engine's translation-service session (TalretecOfficeModule): the sign-in service is out of reach, so nobody is ever signed in.
using System;

namespace TalretecOfficeModule
{
    /// <summary>
    /// Session of the online translation service. Sign-in and payment live on the service's web
    /// site, which cannot be reached here.
    /// </summary>
    public class TalretecTranslatorSessionUIProxy
    {
        private string userId;

        public bool IsLogined()
        {
            return userId != null;
        }

        public bool CheckValidSession()
        {
            return IsLogined();
        }

        public string GetLoginUserId()
        {
            return userId ?? string.Empty;
        }

        /// <summary>
        /// The page where the user pays for the service; there is no payment page here.
        /// </summary>
        public string GetUserPaymentUrl()
        {
            return "about:blank";
        }

        public void Logout()
        {
            userId = null;
        }
    }
}
