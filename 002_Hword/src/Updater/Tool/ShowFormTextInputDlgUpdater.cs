/*
 * Shows the widget only when the Marker's form-field data type is 2. Example: a type of 0
 * collapses it, while ShowFormCheckBoxDlgUpdater shows its own widget.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater.Tool
{
    internal class ShowFormTextInputDlgUpdater : HwordUpdater
    {
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            HwordMarkerProxy Marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            int nFFDataType = (int)Marker.GetFFDataType(); //FormFieldData.FormFieldDataType.Text
            if (nFFDataType == 2)
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }
        }
    }
}
