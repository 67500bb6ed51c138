/*
 * Ticks the automatic major date unit check box when the Value chart set holds the flag with any
 * value other than 1. Unlike the base date check box, an absent flag returns false and leaves the
 * box unticked. A missing frame, helper or chart set does the same.
 */
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class MajorDateUnitAutoUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return false;
            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return false;
            TalretecParameterSet chartSet = uiHelper.GetChartSet(ParameterType.Value);
            if (chartSet == null)
                return false;
            if (!chartSet.ItemExist(40962))
            {
                chartSet.Dispose();
                chartSet = null;
                return false;
            }

            bool b = false;
            if (chartSet.GetUInt(40962) == 1)
                b = true;

            chartSet.Dispose();
            chartSet = null;

            //采用反向数值
            return !b;
        }
    }
}
