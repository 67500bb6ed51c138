using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Native part of a launcher body panel (new document, content download, all apps).
    /// </summary>
    public sealed class LauncherPanelImpl : ContentControl
    {
        static LauncherPanelImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LauncherPanelImpl), new FrameworkPropertyMetadata(typeof(LauncherPanelImpl)));
        }
    }
}
