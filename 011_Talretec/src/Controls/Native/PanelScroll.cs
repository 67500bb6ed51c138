using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Horizontal scroller with left/right buttons for a toolbar panel.
    /// </summary>
    public sealed class PanelScroll : ContentControl
    {
    }
}
