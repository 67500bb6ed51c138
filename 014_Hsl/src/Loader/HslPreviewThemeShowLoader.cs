/*
 * Creates an HslPreviewThemeShow widget for a node of that name. It applies the shared widget
 * attributes and, if HasBorder yields a value, the border visibility; a null node or another name
 * gets null back.
 */
using Hsl.Controls.Widget;
using Talretec.Frame.Loader;
using Talretec.Frame;
using System.Xml;
using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using Talretec.Controls.Widgets;

namespace Hsl.Loader
{
    public class HslPreviewThemeShowLoader : ViewLoader
    {
        public HslPreviewThemeShowLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || node.Name != "HslPreviewThemeShow")
            {
                return null;
            }
            HslPreviewThemeShow widget = new HslPreviewThemeShow(this.FrameEngine.ControlEngine);
            bool? hasBorder = ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);

            SetWidgetAttrs((Widget)widget, node);
            // The widget must derive from OwnerDrawWidget for the cast inside this block;
            // otherwise it throws InvalidCastException.
            if (hasBorder != null)
            {
                ((OwnerDrawWidget)widget).BorderVisibility = hasBorder.Value;
            }

            return widget;
        }
    }
}
