using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Scroll viewer used by lists, edits and panels.
    /// </summary>
    public class ScrollImpl : ScrollViewer
    {
    }
}
