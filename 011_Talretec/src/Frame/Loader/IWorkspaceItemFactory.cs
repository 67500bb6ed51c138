using Talretec.Controls.Views;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Makes the workspace item for an id, so a program can use its own WorkspaceItem subclasses.
    /// Registered through UxXmlLoader.RegisterWorkspaceItemFactory.
    /// </summary>
    public interface IWorkspaceItemFactory
    {
        WorkspaceItem Create(string id);
    }
}
