/*
 * Returns the combo index for the minor unit; the index is the stored auto flag itself. It reads
 * item 40967 from the 40961 subset of the first axis kind present in the cached axis set, trying
 * value (40966), category (40967) and time (40968) in turn. A missing frame, helper or set gives
 * -1, while a missing axis, subset or flag gives 0. Each nested set is disposed before its parent.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// UI数据更新器，更新主次刻度单位编辑框
    /// </summary>
    class AxisMinorTickUpdater : HslSelectEditableUpdater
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
            // Defaults to 0, so an axis without the flag selects the first entry.
            int minorUnitIsAuto = 0;
            //判断数值坐标轴
            if (paraSet.ItemExist(40966))//XlAxisType_value
            {
                // The flag is two levels down: first the axis set, then its 40961 subset.
                TalretecParameterSet axisSet = paraSet.GetItemSet(40966);
                if (axisSet.ItemExist(40961))//XlAxisScale
                {
                    TalretecParameterSet sclaeSet = axisSet.GetItemSet(40961);
                    if (sclaeSet.ItemExist(40967))//MinorUnitIsAuto
                    {
                        minorUnitIsAuto = sclaeSet.GetUInt(40967);
                    }
                    sclaeSet.Dispose();
                    sclaeSet = null;
                }
                axisSet.Dispose();
                axisSet = null;
            }
            //判断分类坐标轴
            else if (paraSet.ItemExist(40967))//XlAxisType_category
            {
                // Key 40967 names the category axis at the outer level, but inside the subset the
                // same key holds the auto flag. The same numbers mean different things at each
                // level.
                TalretecParameterSet axisSet = paraSet.GetItemSet(40967);
                if (axisSet.ItemExist(40961))//XlAxisScale
                {
                    TalretecParameterSet sclaeSet = axisSet.GetItemSet(40961);
                    if (sclaeSet.ItemExist(40967))// MinorUnitIsAuto
                    {
                        minorUnitIsAuto = sclaeSet.GetUInt(40967);
                    }
                    sclaeSet.Dispose();
                    sclaeSet = null;
                }
                axisSet.Dispose();
                axisSet = null;
            }
            //判断日期坐标轴
            else if (paraSet.ItemExist(40968))//XlAxisType_time
            {
                TalretecParameterSet axisSet = paraSet.GetItemSet(40968);
                if (axisSet.ItemExist(40961))//XlAxisScale
                {
                    TalretecParameterSet sclaeSet = axisSet.GetItemSet(40961);
                    if (sclaeSet.ItemExist(40967))// MinorUnitIsAuto
                    {
                        minorUnitIsAuto = sclaeSet.GetUInt(40967);
                    }
                    sclaeSet.Dispose();
                    sclaeSet = null;
                }
                axisSet.Dispose();
                axisSet = null;
            }
            paraSet.Dispose();
            paraSet = null;
            // The flag value becomes the index directly. For example, a stored 1 selects the
            // second entry.
            return minorUnitIsAuto;
        }

    }
}
