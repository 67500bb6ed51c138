/*
 * Shows or hides a checkable widget depending on whether the current frame's chart parameter set
 * holds the SERIES_VARY_COLORS__BY_POINTS item, and mirrors that item's value in the check state.
 * The method returns early, with no changes, if the frame, the UI helper, the checkable cast or
 * the parameter set is null.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class ChartAreaRoundedCornersUpdater : HslUpdater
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
                return;

            // If the item is present, the widget becomes visible and any non-zero value checks it.
            // If it is absent, the widget is collapsed and its check state is left as it was.
            if (paramSet.ItemExist((uint)AddINParameter.SERIES_VARY_COLORS__BY_POINTS))
            {
                int isChecked = paramSet.GetUInt((uint)AddINParameter.SERIES_VARY_COLORS__BY_POINTS);
                widget.Visibility = AttrType.Visibility.Visible;
                checkable.IsChecked = isChecked != 0;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }

            // The set from GetChartSet is disposed once either branch has finished reading it.
            paramSet.Dispose();
            paramSet = null;
        }
    }
}
