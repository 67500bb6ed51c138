/*
 * Sets the bubble-size checkbox of the data-label panel from the data-label set. The box is
 * visible only when the chart type is bubble. It is checked when the show-bubble-size item is
 * exactly 1, and disabled when bubble size is the only label content flag on.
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
    class LabelValueBubbleUpdater : HslUpdater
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

            // With no chart-type item, the set is released and the box stays exactly as the last
            // update left it.
            if (!parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_CHARTTYPE))
            {
                parameter.Dispose();
                parameter = null;
                return;
            }

            uint uNum = (uint)parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_CHARTTYPE);
            // Every type other than bubble, including XY scatter, collapses the box.
            if (uNum == (uint)ChartParameterConverter.ControlType.ControlType_Bubble)
            {
                widget.Visibility = Visibility.Visible;
            }
            else
            {
                widget.Visibility = Visibility.Collapsed;
            }

            bool bLab = false;
            // Check state is synced whether or not the box is visible. An absent item, or a value
            // other than 1, leaves it unchecked.
            if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWBUBBLESIZE) &&
                parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWBUBBLESIZE) == 1)
            {
                bLab = true;
            }
            if (bLab)
            {
                // For example, bubble size 1 with percentage, category name, value and series name
                // all 0 or absent disables the box. If value is 1 instead, IsEnabled is not
                // touched.
                bool bOtherSelected = false;
                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWPERCENTAGE) &&
                    parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWPERCENTAGE) == 1)
                    bOtherSelected = true;

                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWCATNAME) &&
                                       parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWCATNAME) == 1)
                    bOtherSelected = true;

                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWVAL) &&
                                        parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWVAL) == 1)
                    bOtherSelected = true;

                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWSERNAME) &&
                    parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWSERNAME) == 1)
                    bOtherSelected = true;

                if (!bOtherSelected)
                {
                    check.IsEnabled = false;
                }
            }

            check.IsChecked = bLab;
            

            // Released only after IsChecked is set, since every read above uses this set.
            parameter.Dispose();
            parameter = null;
        }
    }
}
