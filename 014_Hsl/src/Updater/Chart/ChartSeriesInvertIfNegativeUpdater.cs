/*
 * Keeps the bar/column "invert if negative" checkbox in step with the chart's bar/column parameter
 * set. The box is shown only for the bar and cylinder-bar chart types. It is checked when the
 * show-negative item holds a nonzero value. A missing frame, UI helper or checkable interface ends
 * the update quietly, while a missing bar/column set collapses the widget.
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
    class ChartSeriesInvertIfNegativeUpdater : HslUpdater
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

            // The set is fetched only after the cheap checks pass, so the early returns above hold
            // nothing that needs disposing.
            TalretecParameterSetModule.TalretecParameterSet parameter = helper.GetChartSet(ParameterType.ParameterChartBarColumn);
            if (parameter == null)
            {
                // With no bar/column set there is nothing to sync, so the box is hidden and its
                // check state is left as it was.
                widget.Visibility = Visibility.Collapsed;
                return;
            }


            // If the chart-type item is absent, visibility stays whatever the previous update
            // left.
            if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterBarColumn.ORIGINAL_BARCOLUMN_CHARTTYPE))
            {
                int nVar = parameter.GetInt((int)ChartParameterConverter.ChartParameterBarColumn.ORIGINAL_BARCOLUMN_CHARTTYPE);
                if (nVar == (uint)ChartParameterConverter.ControlType.ControlType_Bar ||
                    nVar == (uint)ChartParameterConverter.ControlType.ControlType_CylinderBar)
                {
                    widget.Visibility = Visibility.Visible;
                }
                else 
                {
                    widget.Visibility = Visibility.Collapsed;
                }
            }
            
            bool bLab = false;

            if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterBarColumn.ORIGINAL_BARCOLUMN_SHOWNEGATIVE) )
            {
                // Any nonzero value checks the box, so a stored 1 or 2 both count. An absent item
                // leaves it unchecked.
                bLab= parameter.GetUInt((int)ChartParameterConverter.ChartParameterBarColumn.ORIGINAL_BARCOLUMN_SHOWNEGATIVE) != 0;
            }
            

            check.IsChecked = bLab;

            parameter.Dispose();
            parameter = null;
        }
    }
}
