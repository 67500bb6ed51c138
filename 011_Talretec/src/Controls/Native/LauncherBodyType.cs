namespace Talretec.Controls.Native
{
    /// <summary>
    /// Page the launcher body shows.
    /// </summary>
    public enum LauncherBodyType
    {
        None,
        NewDocument,
        ContentDownload,
        ViewAllApps,

        /// <summary>The online template download page (014).</summary>
        OnlineTemplate,

        /// <summary>The font download page (014).</summary>
        Font,

        /// <summary>The free-font download banner (014).</summary>
        PublicFreeFontDownloadBanner
    }
}
