using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Caption-bar button of the frame window and menu bar (fold, close, minimise).
    /// </summary>
    public class TitleButtonImpl : Button
    {
    }
}
