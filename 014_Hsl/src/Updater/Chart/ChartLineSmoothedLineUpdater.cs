/*
 * Shows a smoothed-line check widget and sets its state from the SERIES_SMOOTHED_LINE item of the
 * current frame's chart parameter set. The widget is collapsed when the set cannot be fetched,
 * when the pen/brush type is 0, when the item is absent, or when the chart type is XYScatter.
 * Otherwise it becomes visible and is checked for any non-zero value.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class ChartLineSmoothedLineUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is null)
                return;

            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame is null)
                return;

            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper is null)
                return;

            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if (checkable is null)
                return;

            TalretecParameterSet paramSet = uiHelper.GetChartSet(ParameterType.PMT_ChartSet);
            if (paramSet is null)
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
                return;
            }

            // The pen/brush test runs before the item is read, so a type of 0 collapses the widget
            // whatever the set holds. The set is disposed on this exit, as on the other exits
            // after it was fetched.
            if (uiHelper.GetPenBrushType() == 0)
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
                paramSet.Dispose();
                return;
            }

            if (paramSet.ItemExist((uint)AddINParameter.SERIES_SMOOTHED_LINE))
            {
                // Scatter charts collapse the widget even when the smoothing item exists, and the
                // check state is then left unchanged.
                if (paramSet.GetInt((uint)AddINParameter.CHART_TYPE) == (int)ChartType.XYScatter)
                {
                    widget.Visibility = AttrType.Visibility.Collapsed;
                    paramSet.Dispose();
                    return;
                }

                int isChecked = paramSet.GetUInt((uint)AddINParameter.SERIES_SMOOTHED_LINE);
                widget.Visibility = AttrType.Visibility.Visible;
                checkable.IsChecked = isChecked != 0;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }

            paramSet.Dispose();
            paramSet = null;
        }
    }
}
