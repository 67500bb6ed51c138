using System.Xml;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
  /// <summary>
  /// Builds a tool box gallery and fills it with child widgets loaded as submenu items.
  /// </summary>
  internal sealed class ToolBoxGalleryLoader : ViewLoader
  {
    public ToolBoxGalleryLoader(FrameEngine frameEngine) : base(frameEngine)
    {
    }

    public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
    {
      Talretec.Controls.Widgets.ToolBoxGallery toolBoxGallery = Talretec.Controls.Widgets.ToolBoxGallery.Create(this.FrameEngine.ControlEngine);
      int? nullable1 = Loader.ConvertInt(node.Attributes[Talretec.Frame.UxXml.AttributeName.ColCount]);
      int? nullable2 = Loader.ConvertInt(node.Attributes[Talretec.Frame.UxXml.AttributeName.RowCount]);
      ListItemStyle? nullable3 = Loader.ConvertListItemStyle(node.Attributes[Talretec.Frame.UxXml.AttributeName.Style]);
      ItemSizeStyle? nullable4 = Loader.ConvertItemSizeStyle(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemSizeStyle]);
      double? nullable5 = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemWidth]);
      double? nullable6 = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemHeight]);
      ItemsAlignType? nullable7 = Loader.ConvertItemsAlign(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemsAlign]);
      Color? nullable8 = Loader.ConvertColor(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemBackground]);
      SetWidgetAttrs((Widget) toolBoxGallery, node);
      this.SetHelpToolTip((Widget) toolBoxGallery, containerType);
      if (nullable1.HasValue)
        toolBoxGallery.ColCount = nullable1.Value;
      if (nullable2.HasValue)
        toolBoxGallery.RowCount = nullable2.Value;
      // Style and ItemSizeStyle are assigned without a HasValue check: their converters give
      // BottomText and Normal for a missing or unknown attribute.
      toolBoxGallery.Style = nullable3.Value;
      toolBoxGallery.ItemSizeStyle = nullable4.Value;
      // If only one dimension is given, the other becomes 0, e.g. ItemWidth 32 alone gives a 32 by
      // 0 item size.
      if (nullable5.HasValue || nullable6.HasValue)
        toolBoxGallery.ItemSize = new Size()
        {
          Width = nullable5.HasValue ? nullable5.Value : 0.0,
          Height = nullable6.HasValue ? nullable6.Value : 0.0
        };
      if (nullable7.HasValue)
        toolBoxGallery.ItemsAlign = nullable7.Value;
      if (nullable8.HasValue)
        toolBoxGallery.ItemBackground = nullable8.Value;
      if (HasChildNodes(node))
      {
        foreach (XmlNode childNode in node.ChildNodes)
          toolBoxGallery.Add(this.FrameEngine.UxXmlLoader.LoadView(childNode, ContainerType.Submenu) as Talretec.Controls.Widgets.Widget);
        // Reset runs once after all children are added, and only when there were children.
        toolBoxGallery.Reset();
      }
      return (Talretec.Controls.Views.View) toolBoxGallery;
    }
  }
}
