using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of the launcher panel.
    /// </summary>
    public sealed class LauncherPanelImpl : ContentControl
    {
    }
}
