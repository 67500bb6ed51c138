/*
 * Sets the series-name checkbox of the data-label panel from the data-label set. Unlike the
 * sibling label updaters, it does not read the chart type and does not change the box's
 * visibility. The box is checked when the show-series-name item is exactly 1.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Hsl.Updater.Chart
{
    class LabelSeriesNameUpdater: HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;
            HslFrame frm = HslApp.Instance.Current;
            if (frm == null) return;
            HslUIHelper helper = frm.GetUIHelper();
            if (helper == null) return;

            ITalretecCheckable check = widget as ITalretecCheckable;
            if (check == null) return;

            TalretecParameterSetModule.TalretecParameterSet parameter = helper.GetChartSet(ParameterType.ParameterChartDataLabel);
            if (parameter == null) return;

            bool bLab = false;
            // Counts as on only for a stored value of exactly 1. An absent item leaves the box
            // off.
            if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWSERNAME) && parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWSERNAME) == 1)
            {
                bLab = true;
            }

            if (bLab)
            {
                // If series name is on while category name, value, percentage and bubble size are
                // all off, the box is disabled so the last label content cannot be unchecked.
                // Otherwise IsEnabled is not touched here.
                bool bOtherSelected = false;
                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWCATNAME) && parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWCATNAME) == 1)
                    bOtherSelected = true;
                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWVAL) && parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWVAL) == 1)
                    bOtherSelected = true;
                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWPERCENTAGE) && parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWPERCENTAGE) == 1)
                    bOtherSelected = true;
                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWBUBBLESIZE) && parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWBUBBLESIZE) == 1)
                    bOtherSelected = true;

                if (!bOtherSelected)
                {
                    check.IsEnabled = false;
                }
            }

            // Set in both cases, so a stored 0 clears a box that an earlier update checked.
            check.IsChecked = bLab;

            parameter.Dispose();
            parameter = null;
        }
    }
}
