using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Tab row of a workspace.
    /// </summary>
    public sealed class ArrangePanel : StackPanel
    {
    }
}
