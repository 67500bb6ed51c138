/*
 * Shows the widget only when the Marker's form-field data type is 0 and collapses it for any other
 * value. The list and text-input counterparts test 1 and 2 instead.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;

namespace Hword.Updater.Tool
{
    internal class ShowFormCheckBoxDlgUpdater : HwordUpdater
    {
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            HwordMarkerProxy Marker = HwordFrameManager.Instance.ActiveFrame.Marker;
            int nFFDataType = (int)Marker.GetFFDataType();
            if (nFFDataType == 0)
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
