using System;

namespace Talretec.Controls.AppDownload
{
    /// <summary>
    /// Downloads an app installer for the launcher.
    /// </summary>
    public abstract class DownloadClient
    {
    }
}
