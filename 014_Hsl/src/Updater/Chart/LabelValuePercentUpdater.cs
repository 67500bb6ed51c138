/*
 * Sets the percentage checkbox of the data-label panel from the data-label set. The box is visible
 * only for pie, 3-D pie, doughnut and of-pie types. It is checked when the show-percentage item is
 * exactly 1, and disabled when percentage is the only label content flag on. It follows the same
 * fetch, decide and dispose order as the other label checkbox updaters.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Hsl.Updater.Chart
{
    class LabelValuePercentUpdater : HslUpdater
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

            // With no chart-type item, the set is released and visibility, check state and enabled
            // state all stay unchanged.
            if (!parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_CHARTTYPE))
            {
                parameter.Dispose();
                parameter = null;
                return;
            }

            uint uNum = (uint)parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_CHARTTYPE);
            // Only these four pie-family types show the box. A line chart, for example, collapses
            // it, while its check state is still synced below.
            if ( uNum == (uint)ChartParameterConverter.ControlType.ControlType_Pie ||
                    uNum == (uint)ChartParameterConverter.ControlType.ControlType_Pie3D ||
                    uNum == (uint)ChartParameterConverter.ControlType.ControlType_Doughnut ||
                    uNum == (uint)ChartParameterConverter.ControlType.ControlType_ofPie)
            {
                widget.Visibility = Visibility.Visible;
            }
            else
            {
                widget.Visibility = Visibility.Collapsed;
            }

            bool bLab = false;
            // A value of exactly 1 counts as on. An absent item, or a value such as 2, leaves the
            // box unchecked.
            if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWPERCENTAGE) &&
                parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWPERCENTAGE) == 1)
            {
                bLab = true;
            }
            if (bLab)
            {
                // The remaining four content flags use the same exactly-1 rule. If any one of them
                // is on, IsEnabled is not touched here.
                bool bOtherSelected = false;
                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWCATNAME) &&
                    parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWCATNAME) == 1)
                    bOtherSelected = true;

                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWVAL) &&
                    parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWVAL) == 1)
                    bOtherSelected = true;

                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWBUBBLESIZE) &&
                    parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWBUBBLESIZE) == 1)
                    bOtherSelected = true;

                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWSERNAME) &&
                    parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWSERNAME) == 1)
                    bOtherSelected = true;

                if (!bOtherSelected)
                {
                    check.IsEnabled = false;
                }
            }

            // Set after the enabled decision, so a disabled box still shows its checked state.
            check.IsChecked = bLab;

            parameter.Dispose();
            parameter = null;
        }
    }
}
