/*
 * Builds an ObjectTreeView from an XML element. It applies the command, size defaults, caption and
 * selection mode, then adds the element's TreeViewItem children as root items.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class ObjectTreeViewLoader : ViewLoader
    {
        public ObjectTreeViewLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.ObjectTreeView objectTreeView = Talretec.Controls.Widgets.ObjectTreeView.Create(this.FrameEngine.ControlEngine);
            SetCommand(objectTreeView, node);
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.DefaultWidth]);
            double? defaultHeight = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.DefaultHeight]);
            string caption = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType);
            // Unlike the other attributes, the selection mode is not nullable and is assigned
            // below without a check. For a missing attribute the view therefore gets whatever the
            // converter returns.
            ListSelectionMode selectionMode = Loader.ConvertSelectionMode(node.Attributes[Talretec.Frame.UxXml.AttributeName.SelectionMode]);
            SetWidgetAttrs(objectTreeView, node);
            objectTreeView.ContainerType = containerType;
            if (caption != null)
                objectTreeView.Caption = caption;
            if (defaultWidth.HasValue)
                objectTreeView.DefaultWidth = defaultWidth;
            if (defaultHeight.HasValue)
                objectTreeView.DefaultHeight = defaultHeight;
            objectTreeView.SelectionMode = selectionMode;
            if (HasChildNodes(node))
            {
                // Only child elements named TreeViewItem are loaded; others are skipped. They are
                // loaded with the default containerType rather than the view's, and a result that
                // is not a TreeViewItem reaches AddItem as null through the as cast.
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Name == Talretec.Frame.UxXml.ElementName.TreeViewItem)
                        objectTreeView.AddItem(this.FrameEngine.UxXmlLoader.LoadView(childNode) as Talretec.Controls.Widgets.TreeViewItem);
                }
            }
            return objectTreeView;
        }
    }
}
