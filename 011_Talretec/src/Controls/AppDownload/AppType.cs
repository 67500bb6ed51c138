namespace Talretec.Controls.AppDownload
{
    /// <summary>
    /// Launcher app group.
    /// </summary>
    public enum AppType
    {
        Essential,
        Utility
    }
}
