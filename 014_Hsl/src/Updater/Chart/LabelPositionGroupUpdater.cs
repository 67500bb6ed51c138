/*
 * Shows or hides the data-label position group, and the position options inside it, according to
 * the chart type in the data-label set. The whole group is collapsed for cylinder, radar, doughnut
 * and OHLC stock types and shown for all others. For bar, scatter-like, line, HLC stock and pie
 * types, each child is shown only if its id is in that type's allowed list. The chart type is read
 * once and used for both passes.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HslAppModule;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;
using Talretec.Controls.Panels;

namespace Hsl.Updater.Chart
{
    class LabelPositionGroupUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;
            HslFrame frm = HslApp.Instance.Current;
            if (frm == null) return;
            HslUIHelper helper = frm.GetUIHelper();
            if (helper == null) return;

            TalretecParameterSetModule.TalretecParameterSet parameter = helper.GetChartSet(ParameterType.ParameterChartDataLabel);
            if (parameter == null) return;

            // Without a chart type there is nothing to decide, so the set is released and the
            // group keeps its current visibility.
            if (!parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_CHARTTYPE))
            {
                parameter.Dispose();
                parameter = null;
                return;
            }

            uint uType = (uint)parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_CHARTTYPE);

            // This decides only the group's own visibility. The child pass below still runs for
            // collapsed types.
            switch (uType)
            {
                case (uint)ChartParameterConverter.ControlType.ControlType_CylinderCol:
                case (uint)ChartParameterConverter.ControlType.ControlType_CylinderBar:
                case (uint)ChartParameterConverter.ControlType.ControlType_RadarFilled:
                case (uint)ChartParameterConverter.ControlType.ControlType_Radar:
                case (uint)ChartParameterConverter.ControlType.ControlType_Doughnut:
                case (uint)ChartParameterConverter.ControlType.ControlType_StockOHLC:
                    widget.Visibility = Visibility.Collapsed;
                    break;
                default:
                    widget.Visibility = Visibility.Visible;
                    break;
            }

            // A widget that is not a collection gets only the group visibility set above.
            IWidgetCollection coll = widget as IWidgetCollection;
            if (coll != null)
            {
                foreach (Widget child in coll.Children)
                {
                    // Types with no case here, such as the cylinder and radar types, leave each
                    // child's visibility as it was. For example, with ControlType_Bar the child
                    // IDC_LabelLeft is collapsed and IDC_LabelInsideBase is shown.
                    switch (uType)
                    {
                        case (uint)ChartParameterConverter.ControlType.ControlType_Bar:
                            if (child.Id == "IDC_LabelCenter" ||
                                child.Id == "IDC_LabelInsideEnd" ||
                                child.Id == "IDC_LabelInsideBase" ||
                                child.Id == "IDC_LabelOutsideEnd")
                            {
                                child.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                child.Visibility = Visibility.Collapsed;
                            }
                            break;
                        // Scatter, bubble, line and HLC stock share one list: the center plus the
                        // four sides.
                        case (uint)ChartParameterConverter.ControlType.ControlType_XYScatter:
                        case (uint)ChartParameterConverter.ControlType.ControlType_Bubble:
                        case (uint)ChartParameterConverter.ControlType.ControlType_Line:
                        case (uint)ChartParameterConverter.ControlType.ControlType_StockHLC:
                            if (child.Id == "IDC_LabelCenter" ||
                                child.Id == "IDC_LabelLeft" ||
                                child.Id == "IDC_LabelRight" ||
                                child.Id == "IDC_LabelTop" ||
                                child.Id == "IDC_LabelBottom")
                            {
                                child.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                child.Visibility = Visibility.Collapsed;
                            }
                            break;
                        // Pie variants allow center, inside end, outside end and auto. Inside base
                        // is collapsed here, although bar allows it.
                        case (uint)ChartParameterConverter.ControlType.ControlType_Pie:
                        case (uint)ChartParameterConverter.ControlType.ControlType_Pie3D:
                        case (uint)ChartParameterConverter.ControlType.ControlType_ofPie:
                            if (child.Id == "IDC_LabelCenter" ||
                                child.Id == "IDC_LabelInsideEnd" ||
                                child.Id == "IDC_LabelOutsideEnd"||
                                child.Id == "IDC_LabelAuto")
                            {
                                child.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                child.Visibility = Visibility.Collapsed;
                            }
                            break;
                    }
                }
            }

            // Released only after both passes, since uType was read from this set.
            parameter.Dispose();
            parameter = null;
        }
    }
}
