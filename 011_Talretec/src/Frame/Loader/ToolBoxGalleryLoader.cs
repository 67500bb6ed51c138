/*
 * Builds a ToolBoxGallery from an XML element. Grid size, item style, item size, alignment and
 * background are read and then applied after the shared widget attributes and the help tooltip.
 * Every child element is then loaded as a gallery item.
 */
using System.Xml;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
  internal sealed class ToolBoxGalleryLoader : ViewLoader
  {
    public ToolBoxGalleryLoader(FrameEngine frameEngine) : base(frameEngine)
    {
    }

    public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
    {
      Talretec.Controls.Widgets.ToolBoxGallery toolBoxGallery = Talretec.Controls.Widgets.ToolBoxGallery.Create(this.FrameEngine.ControlEngine);
      int? colCount = Loader.ConvertInt(node.Attributes[Talretec.Frame.UxXml.AttributeName.ColCount]);
      int? rowCount = Loader.ConvertInt(node.Attributes[Talretec.Frame.UxXml.AttributeName.RowCount]);
      ListItemStyle? style = Loader.ConvertListItemStyle(node.Attributes[Talretec.Frame.UxXml.AttributeName.Style]);
      ItemSizeStyle? itemSizeStyle = Loader.ConvertItemSizeStyle(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemSizeStyle]);
      double? itemWidth = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemWidth]);
      double? itemHeight = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemHeight]);
      ItemsAlignType? itemsAlign = Loader.ConvertItemsAlign(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemsAlign]);
      Color? itemBackground = Loader.ConvertColor(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemBackground]);
      SetWidgetAttrs(toolBoxGallery, node);
      this.SetHelpToolTip(toolBoxGallery, containerType);
      if (colCount.HasValue)
        toolBoxGallery.ColCount = colCount.Value;
      if (rowCount.HasValue)
        toolBoxGallery.RowCount = rowCount.Value;
      // Style and ItemSizeStyle are assigned without a HasValue check: their converters give
      // BottomText and Normal for a missing or unknown attribute.
      toolBoxGallery.Style = style.Value;
      toolBoxGallery.ItemSizeStyle = itemSizeStyle.Value;
      // One size attribute is enough to set ItemSize, and the missing side becomes 0.0. For
      // example, ItemWidth="48" alone gives a Size of 48 by 0, and with neither attribute ItemSize
      // keeps its default.
      if (itemWidth.HasValue || itemHeight.HasValue)
        toolBoxGallery.ItemSize = new Size()
        {
          Width = itemWidth.HasValue ? itemWidth.Value : 0.0,
          Height = itemHeight.HasValue ? itemHeight.Value : 0.0
        };
      if (itemsAlign.HasValue)
        toolBoxGallery.ItemsAlign = itemsAlign.Value;
      if (itemBackground.HasValue)
        toolBoxGallery.ItemBackground = itemBackground.Value;
      if (HasChildNodes(node))
      {
        // Children are always loaded with ContainerType.Submenu, whatever containerType the
        // gallery received. Each result goes through an as cast, so a view that is not a Widget is
        // added as null.
        foreach (XmlNode childNode in node.ChildNodes)
          toolBoxGallery.Add(this.FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.Submenu) as Talretec.Controls.Widgets.Widget);
        // Reset runs once, after all items are added, and only when the element has child nodes; a
        // gallery without children is not reset here.
        toolBoxGallery.Reset();
      }
      return toolBoxGallery;
    }
  }
}
