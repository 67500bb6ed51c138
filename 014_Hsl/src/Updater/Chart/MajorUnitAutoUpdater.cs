/*
 * Ticks the automatic major unit check box when the value major grid line chart set holds the flag
 * with a value other than 1. An absent flag gives false, as does a missing frame, helper or chart
 * set. MajorUnitUpdater reads the same flag and enables its text box only for 1, the unticked
 * case.
 */
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class MajorUnitAutoUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return false;
            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return false;
            TalretecParameterSet chartSet = uiHelper.GetChartSet(ParameterType.ValueMajorGridLine);
            if (chartSet == null)
                return false;
            if (!chartSet.ItemExist(40964))
            {
                chartSet.Dispose();
                chartSet = null;
                return false;
            }

            bool b = false;
            if (chartSet.GetUInt(40964) == 1)
                b = true;

            chartSet.Dispose();
            chartSet = null;

            //采用反向数值
            return !b;
        }
    }
}
