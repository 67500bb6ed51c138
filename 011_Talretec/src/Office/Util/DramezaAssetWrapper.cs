using Talretec.Util;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Addresses of the online asset store (templates, cliparts, fonts) the download panels show.
    /// </summary>
    public static class DramezaAssetWrapper
    {
        /// <summary>
        /// The store's page listing the given categories ("2,5,7,55,101").
        /// </summary>
        public static string GetCategoryUrl(Talretec.Controls.Engine engine, string categories)
        {
            return engine.PathManager.DramezaAssetServerUrl + "/category?ids=" + (categories ?? string.Empty);
        }

        /// <summary>
        /// The store's page of free fonts.
        /// </summary>
        public static string GetPublicFontUrl(Talretec.Controls.Engine engine)
        {
            return engine.PathManager.DramezaAssetServerUrl + "/font/public";
        }

        /// <summary>
        /// Whether the web browser component the store pages are shown in is installed.
        /// </summary>
        public static bool IsInstalledWebBrowser()
        {
            return InternalAddin.TalretecExistInternalAddin("${Common}\\TalretecWebBrowser.dll");
        }
    }
}
