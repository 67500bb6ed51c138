using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Builds a Symbol widget from its layout element, applying only the attributes that are
    /// present so the widget's own defaults stand for the rest.
    /// </summary>
    internal sealed class SymbolLoader : ViewLoader
    {
        public SymbolLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.Symbol symbol = Talretec.Controls.Widgets.Symbol.Create(this.FrameEngine.ControlEngine);
            SetCommand((Widget)symbol, node);
            // Looked up separately from SetCommand because the caption lookup below is given this
            // command.
            Command command = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[Talretec.Frame.UxXml.AttributeName.Command]));
            bool? nullable1 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsGrid]);
            bool? nullable2 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsEnableDrop]);
            bool? nullable3 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsEnableMouseOver]);
            int? nullable4 = Loader.ConvertInt(node.Attributes[Talretec.Frame.UxXml.AttributeName.RowCount]);
            int? nullable5 = Loader.ConvertInt(node.Attributes[Talretec.Frame.UxXml.AttributeName.ColCount]);
            double? nullable6 = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemWidth]);
            double? nullable7 = Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.ItemHeight]);
            bool? nullable8 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsFixedColCount]);
            bool? nullable9 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsEnableZoom]);
            bool? nullable10 = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.HasBorder]);
            // ZoomRatio is parsed but the result is discarded, so the attribute has no effect on
            // the widget.
            Loader.ConvertDouble(node.Attributes[Talretec.Frame.UxXml.AttributeName.ZoomRatio]);
            // The empty-text caption is resolved without a command, unlike the main caption below.
            string caption1 = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.EmptyText], containerType);
            string caption2 = this.GetCaption(node, node.Attributes[Talretec.Frame.UxXml.AttributeName.Caption], containerType, command);
            // Common widget attributes are applied before the specific ones, so the specific
            // setters below win where both touch the same property.
            SetWidgetAttrs((Widget)symbol, node);
            symbol.ContainerType = containerType;
            if (nullable1.HasValue)
                symbol.IsGrid = nullable1.Value;
            if (nullable2.HasValue)
                symbol.IsEnableDrop = nullable2.Value;
            if (nullable3.HasValue)
                symbol.IsEnableMouseOver = nullable3.Value;
            if (nullable4.HasValue)
                symbol.RowCount = nullable4.Value;
            if (nullable5.HasValue)
                symbol.ColCount = nullable5.Value;
            if (nullable6.HasValue)
                symbol.ItemWidth = nullable6.Value;
            if (nullable7.HasValue)
                symbol.ItemHeight = nullable7.Value;
            if (nullable8.HasValue)
                symbol.IsFixColCount = nullable8.Value;
            if (nullable9.HasValue)
                symbol.IsEnableZoom = nullable9.Value;
            // An empty string is treated like a missing attribute, so EmptyText keeps its default.
            if (!string.IsNullOrEmpty(caption1))
                symbol.EmptyText = caption1;
            if (nullable10.HasValue)
                symbol.BorderVisibility = nullable10.Value;
            // Unlike EmptyText, an empty caption is still applied; only null is skipped.
            if (caption2 != null)
                symbol.Caption = caption2;
            return (Talretec.Controls.Views.View)symbol;
        }
    }
}
