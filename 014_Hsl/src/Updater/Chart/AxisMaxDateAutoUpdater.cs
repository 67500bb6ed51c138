/*
 * Ticks the automatic maximum-date check box unless the axis set nested in the Value chart set
 * holds flag 1, which the date text box treats as a fixed maximum. A missing frame, helper, chart
 * set or axis set leaves the box unticked.
 */
using Talretec.Controls.Widgets;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class AxisMaxDateAutoUpdater : HslCheckableUpdater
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
            if (!chartSet.ItemExist(40961))
            {
                chartSet.Dispose();
                chartSet = null;
                return false;
            }
            TalretecParameterSet axisSet = chartSet.GetItemSet(40961);
            bool b = false;
            if (axisSet.ItemExist(40963) && axisSet.GetUInt(40963) == 1)
                b = true;

            axisSet.Dispose();
            axisSet = null;
            chartSet.Dispose();
            chartSet = null;

            // The result is inverted, so an absent flag or any value other than 1 counts as
            // automatic and ticks the box.
            return !b;
        }
    }
}
