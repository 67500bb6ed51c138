/*
 * Decides the visibility of the vary-colors-by-points check from the chart type and series count
 * in the current frame's chart parameter set, then sets its state from
 * SERIES_VARY_COLORS__BY_POINTS. Pie, Pie3D, Pie2D3D and Bubble charts show it. Bar2D and Bar3D
 * show it only when the chart has exactly one series, and every other type collapses it.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class ChartSeriesVaryColorsByPointsUpdater : HslUpdater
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

            // When CHART_TYPE is absent, this whole block is skipped and the widget keeps its
            // previous visibility.
            if (paramSet.ItemExist((uint)AddINParameter.CHART_TYPE))
            {
                int chartType = paramSet.GetInt((uint)AddINParameter.CHART_TYPE);
                if (chartType == (int)ChartType.Pie || chartType == (int)ChartType.Pie3D ||
                    chartType == (int)ChartType.Pie2D3D || chartType == (int)ChartType.Bubble)
                {
                    widget.Visibility = AttrType.Visibility.Visible;
                }
                else
                {
                    // 한 계열 막대형(Bar2D, Bar3D)
                    if (uiHelper.GetChartSeriesCount() == 1)
                    {
                        // For example, a Bar3D chart with two series fails the outer count test
                        // and is collapsed, while with one series it reaches this test and is
                        // shown.
                        if (chartType == (int)ChartType.Bar2D || chartType == (int)ChartType.Bar3D)
                        {
                            widget.Visibility = AttrType.Visibility.Visible;
                        }
                        else
                        {
                            widget.Visibility = AttrType.Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        widget.Visibility = AttrType.Visibility.Collapsed;
                    }
                }
            }

            // The check state is written whether or not the widget ends up visible. A missing item
            // or a stored 0 leaves it unchecked.
            bool isChecked = false;
            if (paramSet.ItemExist((uint)AddINParameter.SERIES_VARY_COLORS__BY_POINTS))
            {
                isChecked = paramSet.GetUInt((uint)AddINParameter.SERIES_VARY_COLORS__BY_POINTS) != 0;
            }

            checkable.IsChecked = isChecked;

            paramSet.Dispose();
            paramSet = null;
        }
    }
}
