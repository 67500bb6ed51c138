using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Grid of colour swatches in a colour picker page.
    /// </summary>
    public class DefaultPaletteImpl : ListBox
    {
    }
}
