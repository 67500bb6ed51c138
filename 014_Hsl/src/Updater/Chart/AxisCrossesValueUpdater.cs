/*
 * Picks the list entry for how the value axis crosses, read from the axis set nested in the value
 * major grid line chart set. It returns -1 when any step of that lookup is missing.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class AxisCrossesValueUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return -1;
            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;
            TalretecParameterSet chartSet = uiHelper.GetChartSet(ParameterType.ValueMajorGridLine);
            if (chartSet == null)
                return -1;
            if (!chartSet.ItemExist(40961))
            {
                chartSet.Dispose();
                chartSet = null;
                return -1;
            }
            TalretecParameterSet altSet = chartSet.GetItemSet(40961);

            // Mode 0 maps to entry 0 and mode 1 maps to entry 2. Any other mode, or no mode at
            // all, keeps -1 unless a crossing value is stored.
            int nData = -1;

            if (altSet.ItemExist(40969))
            {
                int nDataAxisCross = altSet.GetUInt(40969);
                if (nDataAxisCross == 0)  //自动
                    nData = 0;
                else if (nDataAxisCross == 1)  //分类
                    nData = 2;
            }
            // This check runs after the mode, so a stored value wins. For example, mode 1 with a
            // value present gives entry 1, not 2.
            if (altSet.ItemExist(40970))
                nData = 1;

            altSet.Dispose();
            altSet = null;
            
            chartSet.Dispose();
            chartSet = null;

            return nData;
        }
    }
}
