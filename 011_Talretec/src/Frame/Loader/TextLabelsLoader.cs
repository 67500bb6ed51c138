/*
 * Builds a TextLabels widget from a layout XML node without binding any command. It applies the
 * common widget attributes and sets the default width and height when present. AutoScroll is
 * called last, after every attribute is in place.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class TextLabelsLoader : ViewLoader
    {
        public TextLabelsLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            TextLabels widget = TextLabels.Create(FrameEngine.ControlEngine);

            double? defaultWidth = ConvertDouble(node.Attributes[UxXml.AttributeName.DefaultWidth]);
            double? defaultHeight = ConvertDouble(node.Attributes[UxXml.AttributeName.DefaultHeight]);
            SetWidgetAttrs(widget, node);
            // Null here means the attribute was absent or unparsed, so the widget's own size
            // default stays.
            if (defaultWidth != null)
            {
                widget.DefaultWidth = defaultWidth;
            }
            if (defaultHeight != null)
            {
                widget.DefaultHeight = defaultHeight;
            }

            widget.AutoScroll();

            return widget;
        }
    }
}
