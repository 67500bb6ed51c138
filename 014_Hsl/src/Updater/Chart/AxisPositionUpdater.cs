/*
 * Chooses between two combo entries for the axis position from the cached axis set, and returns -1
 * when the frame, helper or set is missing. Category axes store the position under 40967 and time
 * axes under 40973. Category is checked first, and only one of the two is read.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// UI数据更新器，更新坐标轴位置Combo
    /// </summary>
    class AxisPositionUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;
            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;
            //从UIHelper缓存的坐标轴参数列表中查找参数
            TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_axis);
            if (paraSet == null)
                return -1;
            int axisPosition = 0;
            //判断分类坐标轴
            if (paraSet.ItemExist(40967))//XlAxisType_category
            {
                // Inside the category axis set, key 40967 holds the position, which is the same
                // number that identifies the category axis at the outer level.
                TalretecParameterSet axisSet = paraSet.GetItemSet(40967);
                if (axisSet.ItemExist(40967))//XlAxisPosition
                {
                    axisPosition = axisSet.GetInt(40967);
                }
                axisSet.Dispose();
                axisSet = null;
            }
            else if (paraSet.ItemExist(40968))//XlAxisType_time
            {
                TalretecParameterSet axisSet = paraSet.GetItemSet(40968);
                if (axisSet.ItemExist(40973))//XlAxisPosition
                {
                    axisPosition = axisSet.GetInt(40973);
                }
                axisSet.Dispose();
                axisSet = null;
            }
            paraSet.Dispose();
            paraSet = null;

            // A missing item also leaves axisPosition at 0 and so selects index 1.
            int index = 0;
            // Only a stored 0 selects index 1. Any other value, such as 1 or 2, selects index 0.
            if (axisPosition == 0)
            {
                index = 1;//X轴位于上边
            }

            return index;
        }
    }
}
