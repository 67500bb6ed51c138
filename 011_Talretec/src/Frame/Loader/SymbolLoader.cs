/*
 * Builds a Symbol widget from an XML element. Every attribute is parsed into a nullable local
 * first, then the shared widget attributes are applied, and then each value that parsed overrides
 * the widget's default. The element supplies the grid layout (row and column counts, item size,
 * fixed column count), the drop, mouse-over, zoom and border behaviour, the empty-state text and
 * the caption.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class SymbolLoader : ViewLoader
    {
        public SymbolLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.Symbol symbol = Talretec.Controls.Widgets.Symbol.Create(this.FrameEngine.ControlEngine);
            SetCommand(symbol, node);
            // The command resolved here is handed to GetCaption only for the caption; the
            // emptyText lookup does not receive it.
            Command command = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[Talretec.Frame.UxXml.AttributeName.Command]));
            bool? isGrid = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsGrid]);
            bool? isEnableDrop = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsEnableDrop]);
            bool? isEnableMouseOver = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsEnableMouseOver]);
            int? rowCount = Loader.ConvertInt(node.Attributes[Talretec.Frame.UxXml.AttributeName.RowCount]);
            int? colCount = Loader.ConvertInt(node.Attributes[Talretec.Frame.UxXml.AttributeName.ColCount]);
            double? itemWidth = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemWidth]);
            double? itemHeight = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemHeight]);
            bool? isFixedColCount = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsFixedColCount]);
            bool? isEnableZoom = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsEnableZoom]);
            bool? hasBorder = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.HasBorder]);
            Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.ZoomRatio]);
            // EmptyText goes through GetCaption like a caption. It is applied below only when
            // non-empty, while the caption is applied whenever it is non-null.
            string emptyText = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.EmptyText], containerType);
            string caption = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType, command);
            SetWidgetAttrs(symbol, node);
            symbol.ContainerType = containerType;
            if (isGrid.HasValue)
                symbol.IsGrid = isGrid.Value;
            if (isEnableDrop.HasValue)
                symbol.IsEnableDrop = isEnableDrop.Value;
            if (isEnableMouseOver.HasValue)
                symbol.IsEnableMouseOver = isEnableMouseOver.Value;
            // Row and column counts are applied independently, so an element that gives only
            // ColCount leaves RowCount at the widget's default.
            if (rowCount.HasValue)
                symbol.RowCount = rowCount.Value;
            if (colCount.HasValue)
                symbol.ColCount = colCount.Value;
            if (itemWidth.HasValue)
                symbol.ItemWidth = itemWidth.Value;
            if (itemHeight.HasValue)
                symbol.ItemHeight = itemHeight.Value;
            // The IsFixedColCount attribute sets the IsFixColCount property, and HasBorder below
            // sets BorderVisibility.
            if (isFixedColCount.HasValue)
                symbol.IsFixColCount = isFixedColCount.Value;
            if (isEnableZoom.HasValue)
                symbol.IsEnableZoom = isEnableZoom.Value;
            if (!string.IsNullOrEmpty(emptyText))
                symbol.EmptyText = emptyText;
            if (hasBorder.HasValue)
                symbol.BorderVisibility = hasBorder.Value;
            if (caption != null)
                symbol.Caption = caption;
            return symbol;
        }
    }
}
