/*
 * Rebuilds the label-position combo on each update and selects the entry that matches the axis's
 * stored tick label position. OnUpdate clears the list, refills it with four localized entries,
 * drops the high and low entries for 3D charts, and then calls the base updater.
 * OnGetSelectedIndex reads the position from whichever axis kind the cached axis set holds, and
 * remaps it for the shorter 3D list.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// UI数据更新器，更新坐标标签位置
    /// </summary>
    class AxisLabelPositionUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// The values match the stored tick label position and, in 2D, the combo index of each
        /// entry.
        /// </summary>
        enum Position
        {
            AxisLabelNext = 0, //紧挨着坐标轴
            AxisLabelHigh = 1, //顶端
            AxisLabelLow = 2, //底端
            None = 3 //无
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            Combo combo = widget as Combo;
            if (combo == null)
                return;
            
            //先删除所有Item
            if (combo.Count > 0)
            {
                combo.Clear();
            }
            //添加内容
            combo.Add(new Talretec.Controls.Data(HslApp.StringManager.GetString("IDS_AxisLabelNext")));
            combo.Add(new Talretec.Controls.Data(HslApp.StringManager.GetString("IDS_AxisLabelHigh")));
            combo.Add(new Talretec.Controls.Data(HslApp.StringManager.GetString("IDS_AxisLabelLow")));
            combo.Add(new Talretec.Controls.Data(HslApp.StringManager.GetString("IDS_None")));

            //获取对象
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;
            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;
            //3D图表，只有顶部，底部没有
            if (uiHelper.Is3DChart())
            {
                // Entries are found by their localized text. An entry that is not found (index -1)
                // is skipped rather than removed, and in 3D only Next and None remain, at indices
                // 0 and 1.
                int index = -1;
                index = combo.GetItemIndex(HslApp.StringManager.GetString("IDS_AxisLabelHigh"));
                if (index != -1)
                {
                    combo.RemoveAt(index);
                }
                index = combo.GetItemIndex(HslApp.StringManager.GetString("IDS_AxisLabelLow"));
                if (index != -1)
                {
                    combo.RemoveAt(index);
                }
            }

            // The base updater is called only after the list is final, so it works on the current
            // entries. When no frame or helper exists, this call is skipped and the refilled 2D
            // list stays.
            base.OnUpdate(widget, 0);
        }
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
            // Stays 0, the first entry, when no axis kind or position item is found.
            int labelPosition = 0;
            //判断数值坐标轴
            if (paraSet.ItemExist(40966))//XlAxisType_value
            {
                // Value, category and time axes are tried in that order, and only the first one
                // present is read. Each stores the position under item 40968 inside its 40961
                // subset.
                TalretecParameterSet axisSet = paraSet.GetItemSet(40966);
                if (axisSet.ItemExist(40961))//XlAxisScale
                {
                    TalretecParameterSet sclaeSet = axisSet.GetItemSet(40961);
                    if (sclaeSet.ItemExist(40968))//TickLabelPosition
                    {
                        labelPosition = (int)sclaeSet.GetUInt(40968);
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
                TalretecParameterSet axisSet = paraSet.GetItemSet(40967);
                if (axisSet.ItemExist(40961))//XlAxisScale
                {
                    TalretecParameterSet sclaeSet = axisSet.GetItemSet(40961);
                    if (sclaeSet.ItemExist(40968))//TickLabelPosition
                    {
                        labelPosition = (int)sclaeSet.GetUInt(40968);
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
                    if (sclaeSet.ItemExist(40968))//TickLabelPosition
                    {
                        labelPosition = (int)sclaeSet.GetUInt(40968);
                    }
                    sclaeSet.Dispose();
                    sclaeSet = null;
                }
                axisSet.Dispose();
                axisSet = null;
            }
            paraSet.Dispose();
            paraSet = null;
            //3D模式下
            if (uiHelper.Is3DChart())
            {
                // Maps the stored value onto the two-entry 3D list. 0 stays 0, and 3 (None)
                // becomes 1, which is the index of None once High and Low are removed.
                if (labelPosition == (int)Position.AxisLabelNext)
                {
                    labelPosition = 0;
                }
                else if (labelPosition == (int)Position.None)
                {
                    labelPosition = 1;
                }
            }
            return labelPosition;
        }
    }
}
