/*
 * Checks a URL with an HTTP HEAD request and reports true only for status 200 OK.
 */
using System.Net;

namespace Talretec.Util
{
    public sealed class NetworkUtil
    {
        public static bool RemoteFileExists(string url)
        {
            try
            {
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.Method = "HEAD";

                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                bool exists = (response.StatusCode == HttpStatusCode.OK);
                response.Close();

                return exists;
            }
            catch
            {
                // Any exception ends here as false, including the WebException GetResponse throws
                // for error statuses and the failure from a URL that gives no HttpWebRequest.
                return false;
            }
        }
    }
}
