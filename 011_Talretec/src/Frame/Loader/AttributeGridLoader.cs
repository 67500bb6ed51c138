/*
 * Builds an AttributeGrid from an XML element. Each attribute is first read into a nullable local,
 * then the shared widget attributes are applied, and then each specific attribute is set only when
 * it is present.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class AttributeGridLoader : ViewLoader
    {
        public AttributeGridLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.AttributeGrid attributeGrid = Talretec.Controls.Widgets.AttributeGrid.Create(this.FrameEngine.ControlEngine);
            SetCommand(attributeGrid, node);
            // A missing attribute stays null, and the HasValue checks below then leave the grid's
            // own default in place.
            bool? isGroup = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsGroup]);
            bool? isSort = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsSort]);
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.DefaultWidth]);
            double? defaultHeight = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.DefaultHeight]);
            // Runs before the specific setters, so DefaultWidth, DefaultHeight, IsGroup and Sort
            // are assigned after the shared attributes.
            SetWidgetAttrs(attributeGrid, node);
            attributeGrid.ContainerType = containerType;
            if (defaultWidth.HasValue)
                attributeGrid.DefaultWidth = defaultWidth;
            if (defaultHeight.HasValue)
                attributeGrid.DefaultHeight = defaultHeight;
            if (isGroup.HasValue)
                attributeGrid.IsGroup = isGroup.Value;
            // The IsSort attribute maps to the grid's Sort property.
            if (isSort.HasValue)
                attributeGrid.Sort = isSort.Value;
            return attributeGrid;
        }
    }
}
