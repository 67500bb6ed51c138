/*
 * Builds a Bookmark widget from one layout XML node. It binds the node's command and applies the
 * common widget attributes, then sets an optional default width and height. Both sizes are read
 * before SetWidgetAttrs but assigned after it, so they are the last values written.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class BookmarkLoader : ViewLoader
    {
        public BookmarkLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Bookmark widget = Bookmark.Create(FrameEngine.ControlEngine);

            SetCommand(widget, node);
            double? defaultWidth = ConvertDouble(node.Attributes[UxXml.AttributeName.DefaultWidth]);
            double? defaultHeight = ConvertDouble(node.Attributes[UxXml.AttributeName.DefaultHeight]);

            SetWidgetAttrs(widget, node);
            // A missing or unparsed attribute gives null, which leaves the widget's own default
            // untouched.
            if (defaultWidth != null)
            {
                widget.DefaultWidth = defaultWidth;
            }
            if (defaultHeight != null)
            {
                widget.DefaultHeight = defaultHeight;
            }

            return widget;
        }
    }
}
