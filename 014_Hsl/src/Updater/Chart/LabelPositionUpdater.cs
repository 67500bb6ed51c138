/*
 * Selects the entry in the data-label position list that matches the stored label position. Each
 * PositionType maps to a fixed list index, so the list's item order must match this table.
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
    class LabelPositionUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;
            HslFrame frm = HslApp.Instance.Current;
            if (frm == null) return;
            HslUIHelper helper = frm.GetUIHelper();
            if (helper == null) return;

            ITalretecSelectEditable sel = widget as ITalretecSelectEditable;
            if (sel == null) return;

            TalretecParameterSetModule.TalretecParameterSet parameter = helper.GetChartSet(ParameterType.ParameterChartDataLabel);
            if (parameter == null) return;

            // Stays 0, the center entry, when the position item is absent.
            int nIndex = 0;
            if (parameter.ItemExist((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_POS))
            {
                uint uPos = (uint)parameter.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_POS);
                // For example, a stored BottomLeft selects index 4 and TopRight selects index 6.
                // Right and any unlisted position both select 8.
                switch (uPos)
                {
                    case (uint)ChartParameterConverter.PositionType.Right:
                        nIndex = 8;
                        break;
                    case (uint)ChartParameterConverter.PositionType.Left:
                        nIndex = 7;
                        break;
                    case (uint)ChartParameterConverter.PositionType.Center:
                        nIndex = 0;
                        break;
                    case (uint)ChartParameterConverter.PositionType.Bottom:
                        nIndex = 2;
                        break;
                    case (uint)ChartParameterConverter.PositionType.Top:
                        nIndex = 1;
                        break;
                    case (uint)ChartParameterConverter.PositionType.BottomLeft:
                        nIndex = 4;
                        break;
                    case (uint)ChartParameterConverter.PositionType.BottomRight:
                        nIndex = 3;
                        break;
                    case (uint)ChartParameterConverter.PositionType.TopLeft:
                        nIndex = 5;
                        break;
                    case (uint)ChartParameterConverter.PositionType.TopRight:
                        nIndex = 6;
                        break;
                    default:
                        nIndex = 8;
                        break;
                }
            }
            // Assigned on every path past the set lookup, so an absent item resets the selection
            // to center.
            sel.SelectedIndex = nIndex;

            parameter.Dispose();
            parameter = null;
        }
    }
}
