/*
 * Builds a HorizSymbol widget from a layout XML node. It binds the node's command and applies the
 * common widget attributes, then sets an optional default width and caption. Both are assigned
 * after SetWidgetAttrs, and only when they hold a value.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class HorizSymbolLoader : ViewLoader
    {
        public HorizSymbolLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            HorizSymbol widget = HorizSymbol.Create(FrameEngine.ControlEngine);

            SetCommand(widget, node);
            // The command is looked up again so that it can be handed to GetCaption, together with
            // the Caption attribute and the container type.
            Command command = FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[UxXml.AttributeName.Command]));
            double? defaultWidth = ConvertDouble(node.Attributes[UxXml.AttributeName.DefaultWidth]);
            string caption = GetCaption(node, node.Attributes[UxXml.AttributeName.Caption], containerType, command);
            SetWidgetAttrs(widget, node);
            if (defaultWidth != null)
            {
                widget.DefaultWidth = defaultWidth;
            }
            if (caption != null)
            {
                widget.Caption = caption;
            }

            return widget;
        }
    }
}
