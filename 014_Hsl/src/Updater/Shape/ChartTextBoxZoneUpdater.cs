/*
 * Shows or collapses a widget according to the chart form the UI helper reports as selected, and
 * leaves the widget untouched when no frame or helper exists.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Shape
{
    class ChartTextBoxZoneUpdater : HslUpdater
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

            // The widget is visible for the fourteen listed values and for any value from 1000
            // through 9999. Everything else collapses it, including -1. For example 27 and 1500
            // show it, while 2 and 10000 collapse it.
            int nSelecteChartForm = uiHelper.GetSelectedChartForm();
            if (nSelecteChartForm == 0 || nSelecteChartForm == 1 ||
                nSelecteChartForm == 4 || nSelecteChartForm == 9 ||
                nSelecteChartForm == 10 || nSelecteChartForm == 13 ||
                nSelecteChartForm == 14 || nSelecteChartForm == 17 ||
                nSelecteChartForm == 18 || nSelecteChartForm == 19 ||
                nSelecteChartForm == 22 || nSelecteChartForm == 23 ||
                nSelecteChartForm == 26 || nSelecteChartForm == 27)
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
            else if(nSelecteChartForm >= 1000 && nSelecteChartForm < 10000)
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
