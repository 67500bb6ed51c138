/*
 * Picks the crossing option that the combo shows for the category axis, using the cached
 * axis-label parameter set. It returns -1 when the frame, helper, set or item 40961 is missing.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
    class AxisCrossesCategoryUpdater:HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;
            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;
            TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_axisLabel);
            if (paraSet == null)
                return -1;
            if (!paraSet.ItemExist(40961))//XlAxisType_category
            {
                paraSet.Dispose();
                paraSet = null;
                return -1;
            }
            TalretecParameterSet axisSet = paraSet.GetItemSet(40961);
            int selectedIndex = -1;
            if (axisSet.ItemExist(40969))//XlAxisCrosses
            {
                int index = (int)axisSet.GetUInt(40969);
                // Mode 0 maps to index 0 and mode 1 maps to index 2. Any other mode leaves the
                // index at -1.
                switch (index)
                {
                    case 0:
                        selectedIndex = 0;
                        break;
                    case 1:
                        selectedIndex = 2;
                        break;
                }
            }
            // This check runs after the mode, so a stored item 40970 overrides it and selects
            // index 1. For example, mode 1 with 40970 present gives 1, not 2.
            if (axisSet.ItemExist(40970))//CrossesAt
            {
                selectedIndex = 1;
            }
            axisSet.Dispose();
            axisSet = null;
            paraSet.Dispose();
            paraSet = null;
            return selectedIndex;
        }
    }
}
