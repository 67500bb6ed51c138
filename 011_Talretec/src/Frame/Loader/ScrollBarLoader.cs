/*
 * Builds a ScrollBar widget from an XML element, applying the shared widget attributes and then
 * its orientation.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class ScrollBarLoader : ViewLoader
    {
        public ScrollBarLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.ScrollBar scrollBar = Talretec.Controls.Widgets.ScrollBar.Create(this.FrameEngine.ControlEngine);
            bool? isVert = Loader.ConvertNullableBool(node.Attributes[Talretec.Frame.UxXml.AttributeName.IsVert]);
            SetWidgetAttrs(scrollBar, node);
            // Vert is set only when the IsVert attribute parses, so an absent attribute keeps the
            // scroll bar's default orientation.
            if (isVert.HasValue)
                scrollBar.Vert = isVert.Value;
            return scrollBar;
        }
    }
}
