/*
 * Fills a WorkspaceManager, passed as the only argument, with the WorkspaceItem elements among the
 * node's children. Each item is loaded through the engine's UxXmlLoader, and other elements and
 * non-item results are skipped. It returns null in every case; the items go to the manager, not
 * back to the caller.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class WorkspaceLoader : ViewLoader
    {
        public WorkspaceLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (args.Length == 1 && args[0] is WorkspaceManager)
                this.LoadChildren(args[0] as WorkspaceManager, node);

            return null;
        }

        private void LoadChildren(WorkspaceManager workspaceManager, XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == UxXml.ElementName.WorkspaceItem)
                {
                    WorkspaceItem item =
                        this.FrameEngine.UxXmlLoader.LoadView(childNode) as WorkspaceItem;
                    if (item != null)
                    {
                        workspaceManager.AddWorkspaceItem(item);
                    }
                }
            }
        }
    }
}
