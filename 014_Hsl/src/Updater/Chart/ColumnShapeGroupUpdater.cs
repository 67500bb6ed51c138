/*
 * Shows a column-shape group widget only for Bar3D charts. The current frame's chart parameter set
 * is fetched; if it is missing, lacks CHART_TYPE, or holds any other type, the widget is
 * collapsed, and the set is disposed after use. A missing frame or UI helper returns without
 * changing visibility.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class ColumnShapeGroupUpdater : HslUpdater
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

            TalretecParameterSet paramSet = uiHelper.GetChartSet(ParameterType.PMT_ChartSet);
            if (paramSet is null)
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
                return;
            }

            if (paramSet.ItemExist((uint)AddINParameter.CHART_TYPE))
            {
                // Only the Bar3D value shows the group. Bar2D and every other type fall through to
                // collapse.
                if (paramSet.GetInt((uint)AddINParameter.CHART_TYPE) == (int)ChartType.Bar3D)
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

            paramSet.Dispose();
            paramSet = null;
        }
    }
}
