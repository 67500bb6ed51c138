/*
 * Shows the widget only when the Marker's form-field data type is 1. Example: a type of 2
 * collapses it, while ShowFormTextInputDlgUpdater shows its own widget.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater.Tool
{
    internal class ShowFormDDListDlgUpdater : HwordUpdater
    {
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            HwordMarkerProxy Marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            int nFFDataType = (int)Marker.GetFFDataType(); //FormFieldData.FormFieldDataType.List
            if (nFFDataType == 1)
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
