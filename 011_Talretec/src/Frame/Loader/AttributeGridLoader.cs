using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Builds an attribute grid, applying size, grouping and sort flags only when the element gives
    /// them.
    /// </summary>
    internal sealed class AttributeGridLoader : ViewLoader
    {
        public AttributeGridLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.AttributeGrid attributeGrid = Talretec.Controls.Widgets.AttributeGrid.Create(this.FrameEngine.ControlEngine);
            SetCommand((Widget)attributeGrid, node);
            bool? nullable1 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsGroup]);
            bool? nullable2 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsSort]);
            double? nullable3 = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.DefaultWidth]);
            double? nullable4 = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.DefaultHeight]);
            SetWidgetAttrs((Widget)attributeGrid, node);
            attributeGrid.ContainerType = containerType;
            // DefaultWidth and DefaultHeight take the nullable itself, so a present value is
            // passed through unchanged.
            if (nullable3.HasValue)
                attributeGrid.DefaultWidth = nullable3;
            if (nullable4.HasValue)
                attributeGrid.DefaultHeight = nullable4;
            if (nullable1.HasValue)
                attributeGrid.IsGroup = nullable1.Value;
            if (nullable2.HasValue)
                attributeGrid.Sort = nullable2.Value;
            return (Talretec.Controls.Views.View)attributeGrid;
        }
    }
}
