/*
 * Maps the stored axis type setting to one of three combo entries. Category axes use item 40962
 * and time axes use item 40974, and category is checked first. It returns -1 when the frame,
 * helper or set is missing, and 0 when neither axis kind nor its item exists.
 */
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// UI数据更新器，更新坐标轴类型Combo
    /// </summary>
    class AxisTypesUpdater : HslSelectEditableUpdater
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
            int selectedIndex = 0;
            //判断分类坐标轴
            if (paraSet.ItemExist(40967))//XlAxisType_category
            {
                TalretecParameterSet axisSet = paraSet.GetItemSet(40967);
                // A stored 0 maps to index 1, 1 maps to 0, and 2 maps to 2. Any other value keeps
                // the default 0.
                if (axisSet.ItemExist(40962))//XlAxisGroup
                {
                    int index = axisSet.GetInt(40962);
                    if (index == 0)//XlAxisGroup_Primary
                    {
                        selectedIndex = 1;//自动
                    }
                    else if (index == 1) //XlAxisGroup_ShowValueOnCategory
                    {
                        selectedIndex = 0;//分类编号
                    }
                    else if (index == 2)//XlAxisGroup_ShowValueOnCategoryByText           
                    {
                        selectedIndex = 2;//文本坐标轴
                    }
                }
                axisSet.Dispose();
                axisSet = null;
            }
            //判断日期坐标轴
            else if (paraSet.ItemExist(40968))//XlAxisType_time
            {
                TalretecParameterSet axisSet = paraSet.GetItemSet(40968);
                // A stored 1 maps to index 0, and any other value, such as 0, maps to 2. A time
                // axis therefore never selects index 1.
                if (axisSet.ItemExist(40974))//isTextTimeScale
                {
                    if (axisSet.GetInt(40974) == 1)
                    {
                        selectedIndex = 0;//日期坐标轴
                    }
                    else
                    {
                        selectedIndex = 2;//文本坐标轴
                    }
                }
                axisSet.Dispose();
                axisSet = null;
            }
            paraSet.Dispose();
            paraSet = null;
            return selectedIndex;
        }
    }
}
