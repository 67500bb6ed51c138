/*
 * Creates a WebBrowserCtrl widget for a layout XML node and applies the common widget attributes
 * through SetWidgetAttrs, reading nothing else from the node.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class WebBrowserCtrlLoader : ViewLoader
    {
        public WebBrowserCtrlLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            WebBrowserCtrl widget = WebBrowserCtrl.Create(FrameEngine.ControlEngine);

            SetWidgetAttrs(widget, node);

            return widget;
        }
    }
}
