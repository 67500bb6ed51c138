namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Data a context menu is opened for.
    /// </summary>
    public interface IContextMenuData
    {
    }
}
