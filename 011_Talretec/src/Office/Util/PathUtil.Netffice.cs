using TalretecOfficeModule;

namespace Talretec.Office.Util
{
    public static partial class PathUtil
    {
        /// <summary>
        /// Whether a file of the Netffice drive still exists: the web path's last segment is the
        /// file, the part before it the folder, as the drive's FileExists takes them.
        /// </summary>
        public static bool NetfficeFileExist(string webPath, NetfficeUtilProxy util)
        {
            if (string.IsNullOrEmpty(webPath) || util == null)
            {
                return false;
            }

            string path = webPath.TrimEnd('/');
            int slash = path.LastIndexOf('/');
            string folder = slash < 0 ? string.Empty : path.Substring(0, slash);
            string file = slash < 0 ? path : path.Substring(slash + 1);
            return util.FileExists(folder, file) == 1;
        }
    }
}
