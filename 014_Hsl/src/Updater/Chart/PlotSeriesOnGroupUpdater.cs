/*
 * Shows the series plot group for chart types 0, 1, 2, 5, 8 and 9, read from item 40979 of the
 * cached series set, and collapses it otherwise. The enabled state comes from item 40985 and the
 * chart type. A missing widget, frame, helper or set leaves the widget untouched.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// 系列分类类型
    /// </summary>
    class PlotSeriesOnGroupUpdater:HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;
            TalretecParameterSetModule.TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_series);
            if (paraSet == null)
                return;
            bool isVisible = false;
            bool isEnabled = false;
            if (paraSet.ItemExist(40979))//ChartType
            {
                int type = paraSet.GetInt(40979);
                switch (type)
                {
                    case 0://XyChart
                    case 1://Xy2DBarChart
                    case 2://Xy2DColumnChart
                    case 5://Xy2DLineChart
                    case 8://Xy3DLineChart
                    case 9://Xy3DLineChartItem                               
                        isVisible = true;
                        // isEnabled is true only for type 9, and a true value makes the widget
                        // disabled at the end.
                        isEnabled = type == 9;
                        break;
                }
            }
            if (isVisible)
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapsed;
            }
            // An absent item enables the widget and a stored 0 disables it. Any other stored value
            // leaves the current enabled state unchanged here.
            if (paraSet.ItemExist(40985))//IsIndepend
            {
                if (paraSet.GetInt(40985) == 0)//IsIndepend
                {
                    widget.IsEnabled = false;
                }
            }
            else
            {
                widget.IsEnabled = true;
            }
            // Applied last, so type 9 disables the group even when item 40985 allowed it.
            if(isEnabled)
                widget.IsEnabled = false;

            paraSet.Dispose();
            paraSet = null;
        }
    }
}
