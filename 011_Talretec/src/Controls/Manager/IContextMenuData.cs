namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Data a context menu is opened for (ContextMenu.Tag). The menu owns it and disposes it
    /// when the menu itself is disposed.
    /// </summary>
    public interface IContextMenuData : System.IDisposable
    {
    }
}
