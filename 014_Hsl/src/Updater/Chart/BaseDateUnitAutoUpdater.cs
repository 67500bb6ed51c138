/*
 * Ticks the automatic base date unit check box unless the Value chart set holds flag 1, so an
 * absent flag or any other value ticks it. A missing frame, helper or chart set leaves it
 * unticked.
 */
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class BaseDateUnitAutoUpdater : HslCheckableUpdater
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

            bool b = false;
            if (chartSet.ItemExist(40968) && chartSet.GetUInt(40968) == 1)
                b = true;

            chartSet.Dispose();
            chartSet = null;

            //采用反向数值
            return !b;
        }
    }
}
