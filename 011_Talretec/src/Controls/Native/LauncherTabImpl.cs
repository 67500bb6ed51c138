using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Tab strip of the launcher.
    /// </summary>
    public sealed class LauncherTabImpl : TabControl
    {
    }
}
