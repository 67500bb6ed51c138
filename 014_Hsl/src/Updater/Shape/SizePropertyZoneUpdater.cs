/*
 * Shows the widget only when the UI helper reports chart form 2 or -1, and collapses it for every
 * other value. Without a frame or helper the visibility is left as it is.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Shape
{
    class SizePropertyZoneUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            //是否是图表，图表不支持如下功能
            int nSelecteChartFormID = uiHelper.GetSelectedChartForm();
            // For example, 0 or 1500 collapse the widget.
            if(nSelecteChartFormID == 2 || nSelecteChartFormID == -1)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
        }
    }
}
