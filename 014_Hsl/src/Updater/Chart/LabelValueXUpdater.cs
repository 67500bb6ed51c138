/*
 * Sets the X-value checkbox of the data-label panel from the data-label set. The box is visible
 * only for XY scatter and bubble charts, and it mirrors the show-category-name item. The
 * category-name box reads that same item but is hidden for those two types, so exactly one of the
 * two boxes is visible. It is disabled when category name is the only label content flag on.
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
    class LabelValueXUpdater : HslUpdater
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
            if (uNum == (uint)ChartParameterConverter.ControlType.ControlType_XYScatter ||
                uNum == (uint)ChartParameterConverter.ControlType.ControlType_Bubble)
            {
                widget.Visibility = Visibility.Visible;
            }
            else
            {
                widget.Visibility = Visibility.Collapsed;
            }

            bool bLab = false;
            // The category-name flag drives this box. Only a value of exactly 1 checks it, and an
            // absent item leaves it unchecked.
            if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWCATNAME) &&
                 parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWCATNAME) == 1)
            {
                bLab = true;
            }
            if (bLab)
            {
                // For example, category name 1 with bubble size, percentage, value and series name
                // all 0 or absent disables the box. If any of them is 1, IsEnabled is not touched.
                bool bOtherSelected = false;
                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWBUBBLESIZE) &&
                    parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWBUBBLESIZE) == 1)
                    bOtherSelected = true;

                if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWPERCENTAGE) &&
                                       parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_SHOWPERCENTAGE) == 1)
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

            // Set after the enabled decision, so a disabled box still shows as checked.
            check.IsChecked = bLab;

            parameter.Dispose();
            parameter = null;
            
        }
    }
}
