/*
 * Builds a TreeViewItem from an XML element with a caption, normal and selected images and a check
 * state, then loads each child element as a nested item.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
  internal sealed class TreeViewItemLoader : ViewLoader
  {
    public TreeViewItemLoader(FrameEngine frameEngine) : base(frameEngine)
    {
    }

    public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
    {
      Talretec.Controls.Widgets.TreeViewItem treeViewItem = Talretec.Controls.Widgets.TreeViewItem.Create(this.FrameEngine.ControlEngine);
      string caption = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType);
      bool outMenu = false;
      Talretec.Controls.Image image = this.GetImage(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Image], ref outMenu);
      Talretec.Controls.Image selectedImage = this.GetImage(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.SelectedImage], ref outMenu);
      bool? isChecked = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsChecked]);
      SetWidgetAttrs(treeViewItem, node);
      if (caption != null)
        treeViewItem.Caption = caption;
      if (image != null)
        treeViewItem.Image = image;
      if (selectedImage != null)
        treeViewItem.SelectedImage = selectedImage;
      // IsChecked is a nullable bool on the item. It is assigned only when the attribute parses,
      // so otherwise the item keeps its own default.
      if (isChecked.HasValue)
        treeViewItem.IsChecked = new bool?(isChecked.Value);
      if (HasChildNodes(node))
      {
        // Every child node is loaded through UxXmlLoader.LoadView with the default containerType
        // and added as a TreeViewItem. There is no name filter here, and any result that is not a
        // TreeViewItem reaches AddItem as null.
        foreach (XmlNode childNode in node.ChildNodes)
          treeViewItem.AddItem(this.FrameEngine.UxXmlLoader.LoadView(childNode) as Talretec.Controls.Widgets.TreeViewItem);
      }
      return treeViewItem;
    }
  }
}
