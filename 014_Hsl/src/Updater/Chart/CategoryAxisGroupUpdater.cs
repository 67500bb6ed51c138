/*
 * Shows the category axis group only when the cached axis set holds a category axis (40967) whose
 * item 40979 is not 7, the 3D series mode. Otherwise the group is collapsed. Nothing changes when
 * the widget, frame, helper or set is missing.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    class CategoryAxisGroupUpdater:HslUpdater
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
            TalretecParameterSetModule.TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_axis);
            if (paraSet == null)
                return;
            if (paraSet.ItemExist(40967))
            {
                //分类坐标轴分组，处理三维图表模型
                TalretecParameterSetModule.TalretecParameterSet axisSet = paraSet.GetItemSet(40967);
                bool isCategorySeriesModel = false;
                // When the nested set or its item 40979 is absent, the mode stays false and the
                // group is shown.
                if (axisSet != null && axisSet.ItemExist(40979))//ChartType
                {
                    //3D图表的系列模式
                    isCategorySeriesModel = axisSet.GetUInt(40979) == 7;
                }
                //3D图表中系列模式下不显示分类坐标轴
                if (isCategorySeriesModel)
                {
                    widget.Visibility = AttrType.Visibility.Collapsed;
                }
                else
                {
                    widget.Visibility = AttrType.Visibility.Visible;
                }
            }
            else
            {
                // With no category axis in the set, the group is collapsed.
                widget.Visibility = AttrType.Visibility.Collapsed;
            }

            paraSet.Dispose();
            paraSet = null;
        }
    }
}
