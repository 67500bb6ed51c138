/*
 * Chooses the combo index for the time axis crossing option from the cached axis-site parameter
 * set, using the same mapping as the category version. It returns -1 when the frame, helper, set
 * or item 40961 is missing.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
    class AxisCrossesDateUpdater:HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return -1;
            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;
            TalretecParameterSet paraSet = uiHelper.GetChartSet(HslAppModule.ParameterType.chapt_axisSite);
            if (paraSet == null)
                return -1;
            if (!paraSet.ItemExist(40961))//XlAxisType_time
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
                // Mode 0 gives index 0 and mode 1 gives index 2. Other modes keep -1.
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
            // A present item 40970 forces index 1, whatever the mode selected.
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
