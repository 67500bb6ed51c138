using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Creates the application's context menu class for an id.
    /// </summary>
    public interface IContextMenuFactory
    {
        ContextMenu Create(string id);
    }
}
