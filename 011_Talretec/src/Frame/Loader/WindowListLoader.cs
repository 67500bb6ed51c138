/*
 * Builds a WindowList widget from an XML element. After the widget is created through the control
 * engine, only the command binding and the shared widget attributes are applied.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class WindowListLoader : ViewLoader
    {
        public WindowListLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.WindowList windowList = Talretec.Controls.Widgets.WindowList.Create(this.FrameEngine.ControlEngine);
            SetCommand(windowList, node);
            SetWidgetAttrs(windowList, node);
            return windowList;
        }
    }
}
