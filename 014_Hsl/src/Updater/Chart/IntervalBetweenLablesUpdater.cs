/*
 * Selects between label spacing index 0 and index 1 from item 40965 of the cached axis-label set.
 * It returns -1 when the frame, helper or set is missing.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
namespace Hsl.Updater.Chart
{
    /// <summary>
    /// UI数据更新器，更新标签间距idEdit
    /// </summary>
    class IntervalBetweenLablesUpdater : HslSelectEditableUpdater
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
            TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_axisLabel);
            if (paraSet == null)
                return -1;
            int selectedIndex = 0;
            // Only a present value other than 1 selects index 1. An absent item or a stored 1
            // keeps index 0.
            if (paraSet.ItemExist(40965) && paraSet.GetUInt(40965) != 1)//TickLabelSpacingAuto
            {
                selectedIndex = 1;
            }
            paraSet.Dispose();
            paraSet = null;
            return selectedIndex;
        }
    }
}
