/*
 * Syncs the category-name checkbox of the data-label panel with the current data-label set. The
 * box is hidden for XY scatter and bubble charts and shown for all other chart types. It is
 * checked only when the show-category-name item equals 1. Its enabled state then depends on
 * whether any other label content flag is also on.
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
    class LabelCategoryNameUpdater : HslUpdater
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

            // Fetched after the widget checks, so each early return above holds nothing that needs
            // disposing.
            TalretecParameterSetModule.TalretecParameterSet parameter = helper.GetChartSet(ParameterType.ParameterChartDataLabel);
            if (parameter == null) return;

            // Without the chart-type item, the set is released and visibility, check state and
            // enabled state all stay unchanged.
            if (!parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_CHARTTYPE))
            {
                parameter.Dispose();
                parameter = null;
                return;
            }
            
            uint uNum = (uint)parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_CHARTTYPE);
            if (uNum == (uint)ChartParameterConverter.ControlType.ControlType_XYScatter ||
                uNum == (uint)ChartParameterConverter.ControlType.ControlType_Bubble)
            {
                widget.Visibility = Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Visibility.Visible;
            }

            var bLab= false;
            // Only a stored value of exactly 1 counts as on. An absent item, or any other value
            // such as 2, leaves the box unchecked.
            if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWCATNAME) &&
                parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWCATNAME) == 1)
            {
                bLab = true;
            }
            if (bLab)
            {
                // The other four content flags use the same exactly-1 rule. If any one of them is
                // on, IsEnabled is not touched here.
                bool bOtherSelected = false;
                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWPERCENTAGE) &&
                    parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWPERCENTAGE) == 1)
                    bOtherSelected = true;

                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWBUBBLESIZE) &&
                    parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWBUBBLESIZE) == 1)
                    bOtherSelected = true;

                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWVAL) &&
                                        parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWVAL) == 1)
                    bOtherSelected = true;

                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWSERNAME) &&
                    parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWSERNAME) == 1)
                    bOtherSelected = true;

                // Disabling keeps the user from clearing the last remaining label content; the next
                // update enables the box again first.
                if (!bOtherSelected)
                {
                    check.IsEnabled = false;
                }
            }
            // Set after the enabled state is decided, so a disabled box still shows as checked.
            check.IsChecked = bLab;


            parameter.Dispose();
            parameter = null;
        }
    }
}
