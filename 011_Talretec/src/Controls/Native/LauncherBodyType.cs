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
        ViewAllApps
    }
}
