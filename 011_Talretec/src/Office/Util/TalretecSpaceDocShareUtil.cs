// Stand-in for sharing documents through the cloud space: no space server is reachable here, so sharing is never available.
namespace Talretec.Office.Util
{
    /// <summary>
    /// Shares a document kept in the cloud space by a link.
    /// </summary>
    public static class TalretecSpaceDocShareUtil
    {
        /// <summary>Whether sharing can be offered at all.</summary>
        public static bool IsUsable()
        {
            return false;
        }

        /// <summary>Whether the document is stored in the space; its node id comes back.</summary>
        public static bool IsExistTalretecSpace(string docPath, ref string nodeId)
        {
            return false;
        }

        /// <summary>Uploads the document into the space.</summary>
        public static bool DocSave(Talretec.Controls.Engine engine, string docPath)
        {
            return false;
        }

        /// <summary>Creates the share link of a stored document.</summary>
        public static bool DocShare(Talretec.Controls.Engine engine, string nodeId, ref string shareUrl)
        {
            return false;
        }
    }
}
