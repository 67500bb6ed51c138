/*
 * Builds a DatePicker widget from an XML element. After the widget is created through the control
 * engine, only the command binding and the shared widget attributes are applied, and nothing else
 * is read from the element.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Loader
{
    internal sealed class DatePickerLoader : ViewLoader
    {
        public DatePickerLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(
      XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Talretec.Controls.Widgets.DatePicker datePicker = Talretec.Controls.Widgets.DatePicker.Create(this.FrameEngine.ControlEngine);
            SetCommand(datePicker, node);
            SetWidgetAttrs(datePicker, node);
            return datePicker;
        }
    }
}
