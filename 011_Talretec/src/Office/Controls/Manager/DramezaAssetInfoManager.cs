// Stand-in for the record of assets downloaded from the online asset store: the store cannot be reached here, so nothing is ever downloaded or recorded.
using System.Collections.Generic;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// One downloaded asset: its title, its file and its thumbnail, relative to the download folder.
    /// </summary>
    public class AssetFileInfo
    {
        public string Title { get; set; }

        public string FileName { get; set; }

        public string Thumbnail { get; set; }
    }

    /// <summary>
    /// The assets downloaded from the store, by category ("HWORD_FORM", "CLIPART", ...).
    /// </summary>
    public static class DramezaAssetInfoManager
    {
        /// <summary>
        /// The downloaded assets of a category, oldest first; empty when there are none.
        /// </summary>
        public static List<AssetFileInfo> GetAssetFileInfo(string category)
        {
            return new List<AssetFileInfo>();
        }

        /// <summary>
        /// Whether a record in the old format is left to convert.
        /// </summary>
        public static bool IsExistOldIniFile()
        {
            return false;
        }

        /// <summary>
        /// Converts a record in the old format.
        /// </summary>
        public static void UpdateOldAssetFileInfo(Talretec.Controls.Engine engine)
        {
        }
    }
}
