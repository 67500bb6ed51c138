/*
 * Loads workspace items from UX XML. With one ILazyView argument, it adds the node's content only
 * when that content is a single panel child. Otherwise it follows an optional Source file and
 * creates the item, either through the optional Factory keyed by the node id or directly. It then
 * reads and applies the caption, three images, and docking and sizing settings, and stores the
 * node's outer XML for later loading.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class WorkspaceItemLoader : ViewLoader
    {
        public WorkspaceItemLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// Optional creator, set from outside and readable only inside this class; when null, items
        /// are constructed directly.
        /// </summary>
        public IWorkspaceItemFactory Factory { private get; set; }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // 依附其它控件解析, 如: Dialog
            if (args.Length == 1 && args[0] is ILazyView)
            {
                // The node must have exactly one child and that child must be a panel; two
                // children, or one non-panel child, leave the view's Children unchanged.
                ILazyView ilv = args[0] as ILazyView;

                // XmlNode的ContainerType.Panel
                if (HasChildNodes(node) && node.ChildNodes.Count == 1 && IsPanel(node.ChildNodes[0]))
                    ilv.Children.Add(
                            this.FrameEngine.UxXmlLoader.LoadView(node.ChildNodes[0], containerType));

                return ilv as View;
            }

            if (node.Attributes[UxXml.AttributeName.Source] != null)
                node = this.CreateXmlNodeByFileName(node.Attributes[UxXml.AttributeName.Source].Value);

            if (node == null) return null;

            WorkspaceItem workspaceItem;
            if (this.Factory != null)
            {
                string id = ConvertId(node.Attributes[UxXml.AttributeName.Id]);
                // The node's Id is converted only on the factory path.
                workspaceItem = this.Factory.Create(id);
            }
            else
            {
                workspaceItem = new WorkspaceItem(this.FrameEngine.ControlEngine);
            }
            string caption = this.GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], containerType);
            bool isEmpty = false;
            // The Image attribute becomes LargeImage and SmallImage becomes Image below; a single
            // isEmpty flag is shared by all three reads.
            Image image = this.GetImage(node, node.Attributes[UxXml.AttributeName.Image], ref isEmpty);
            Image selectedImage = this.GetImage(node, node.Attributes[UxXml.AttributeName.SelectedImage], ref isEmpty);
            Image smallImage = this.GetImage(node, node.Attributes[UxXml.AttributeName.SmallImage], ref isEmpty);

            // 计算属性
            Talretec.Foundation.Interface.AttrType.Dock? dock =
                ConvertDock(node.Attributes[UxXml.AttributeName.Dock]);
            double? dockingWorkspaceMinWidth =
                ConvertDouble(node.Attributes[UxXml.AttributeName.DockingWorkspaceMinWidth]);
            int? contentMinWidth =
                ConvertInt(node.Attributes[UxXml.AttributeName.ContentMinWidth]);
            int? contentMinHeight =
                ConvertInt(node.Attributes[UxXml.AttributeName.ContentMinHeight]);
            bool? isSerializable =
                ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsSerializable]);

            // 设置属性
            this.SetViewAttrs(workspaceItem, node);
            // These three nullable settings are assigned even when their attributes are absent,
            // replacing any value a factory-made item already had with null.
            workspaceItem.ContentMinWidth = contentMinWidth;
            workspaceItem.ContentMinHeight = contentMinHeight;
            workspaceItem.IsSerializable = isSerializable;
            if (caption != null) workspaceItem.Caption = caption;
            if (image != null) workspaceItem.LargeImage = image;
            if (selectedImage != null) workspaceItem.SelectedImage = selectedImage;
            if (smallImage != null) workspaceItem.Image = smallImage;
            // Only Left or Right docking is applied; any other Dock value, or none, leaves the
            // item's dock as created.
            if (dock == Talretec.Foundation.Interface.AttrType.Dock.Left ||
                dock == Talretec.Foundation.Interface.AttrType.Dock.Right)
                workspaceItem.Dock = dock.Value;
            workspaceItem.DockingWorkspaceMinWidth = dockingWorkspaceMinWidth;


            // 设置界面内容
            if (HasChildNodes(node))
                this.SetLazyViewInfo(workspaceItem, node.OuterXml);
            return workspaceItem;
        }
    }
}
