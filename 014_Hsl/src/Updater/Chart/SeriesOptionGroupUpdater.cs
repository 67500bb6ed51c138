/*
 * Collapses the widget only when the chart type in item 40979 of the cached series set is 9. It
 * shows the widget for all other types or when the item is absent. A missing widget, frame, helper
 * or set leaves the widget untouched.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// 点选与平滑线组
    /// </summary>
    class SeriesOptionGroupUpdater:HslUpdater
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
            bool isVisible = true;
            // The value is read only when the item exists.
            if (paraSet.ItemExist(40979) && paraSet.GetInt(40979) == 9)//Xy3DLineChartItem
            {
                isVisible = false;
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
