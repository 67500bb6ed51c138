/*
 * Shows the marker option group only for chart types 5, 7, 8 and 9, read from item 40979 of the
 * cached series set. It collapses the group for every other type or when the item is missing. A
 * missing widget, frame, helper or set leaves the widget untouched.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// 标记选项组
    /// </summary>
    class MarkerOptionGroupUpdater:HslUpdater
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
            if (paraSet.ItemExist(40979))
            {
                int chartType = paraSet.GetInt(40979);
                // Any other type, such as 2, keeps isVisible false and collapses the group.
                switch (chartType)
                {
                    case 5://Xy2DLineChart
                    case 7://Xy2DScatterChart
                    case 8://Xy3DLineChart
                    case 9://Xy3DLineChartItem                               
                        isVisible = true;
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
            paraSet.Dispose();
            paraSet = null;
        }
    }
}
