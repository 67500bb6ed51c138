/*
 * Loader for HslPreviewFontPage nodes that builds the aliased LanneliaPreviewFontPage and applies
 * the common widget attributes and an optional border setting. A null node, or one with any other
 * name, returns null.
 */
using Hsl.Controls.Widget;
using Talretec.Frame.Loader;
using Talretec.Frame;
using System.Xml;
using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using Talretec.Controls.Widgets;
using HslPreviewFontPage = Lannelia.Controls.Widget.LanneliaPreviewFontPage;

namespace Hsl.Loader
{
    public class HslPreviewFontPageLoader : ViewLoader
    {
        public HslPreviewFontPageLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || node.Name != "HslPreviewFontPage")
            {
                return null;
            }
            HslPreviewFontPage widget = new HslPreviewFontPage(this.FrameEngine.ControlEngine);
            // When this converts to null, BorderVisibility is never assigned and keeps whatever
            // value it had after SetWidgetAttrs.
            bool? hasBorder = ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);

            SetWidgetAttrs((Widget)widget, node);
            if (hasBorder != null)
            {
                ((OwnerDrawWidget)widget).BorderVisibility = hasBorder.Value;
            }

            return widget;
        }
    }
}
