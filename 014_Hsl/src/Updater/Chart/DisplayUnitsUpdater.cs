/*
 * Returns the display units list entry straight from the value major grid line chart set. The
 * result is 0 when the item is absent and -1 when the frame, helper or chart set is missing.
 */
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class DisplayUnitsUpdater : HslSelectEditableUpdater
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
            // The stored number is used as the list index unchanged.
            int nData = 0;
            if (chartSet.ItemExist(40962))
                nData = chartSet.GetUInt(40962);
            chartSet.Dispose();
            chartSet = null;

            return nData;
        }
    }
}
