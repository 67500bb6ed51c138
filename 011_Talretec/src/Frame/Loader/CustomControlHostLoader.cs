/*
 * Creates a CustomControlHost widget for a layout XML node and applies only the common widget
 * attributes through SetWidgetAttrs; nothing else on the node is read.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class CustomControlHostLoader : ViewLoader
    {
        public CustomControlHostLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            CustomControlHost widget = CustomControlHost.Create(FrameEngine.ControlEngine);

            SetWidgetAttrs(widget, node);

            return widget;
        }
    }
}
