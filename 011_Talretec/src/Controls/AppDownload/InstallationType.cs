namespace Talretec.Controls.AppDownload
{
    /// <summary>
    /// What the launcher does when an app entry is clicked.
    /// </summary>
    public enum InstallationType
    {
        Execute,
        Download,
        Install
    }
}
