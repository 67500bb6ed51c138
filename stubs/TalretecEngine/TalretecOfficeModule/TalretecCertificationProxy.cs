// Stand-in for the engine's product-ID certification (TalretecOfficeModule): it always refuses, as every licence stand-in does.
using System;

namespace TalretecOfficeModule
{
    /// <summary>
    /// Checks and revokes the product ID with the certification service. The service cannot be
    /// had here, so both requests are refused.
    /// </summary>
    public class TalretecCertificationProxy : IDisposable
    {
        public bool ValidateProductID()
        {
            return false;
        }

        public bool InvalidateProductID()
        {
            return false;
        }

        public void Dispose()
        {
        }
    }
}
