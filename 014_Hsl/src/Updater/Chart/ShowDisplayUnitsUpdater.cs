/*
 * Sets the check box for showing the display units label. It is disabled outright for the chart
 * type pair with key 5 and value 4 to 6. Otherwise it is ticked from a flag in the value major
 * grid line chart set, and forced unticked and disabled while the display units entry is 0.
 */
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class ShowDisplayUnitsUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return;
            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return;
            KeyValuePair<int, int> chartType = uiHelper.GetChangeChartIndex();
            bool isShow = chartType.Key != 5 || chartType.Value < 4 || chartType.Value > 6;
            if (isShow == false)
            {
                // This early return leaves the checked state as it was; the next update enables the
                // widget again first.
                widget.IsEnabled = isShow;
                return;
            }

            TalretecParameterSet chartSet = uiHelper.GetChartSet(ParameterType.ValueMajorGridLine);
            if (chartSet == null)
                return;
            int nData = 0;
            if (chartSet.ItemExist(40962))
                nData = chartSet.GetUInt(40962);
            // Only a stored flag of 1 ticks the box; an absent flag or any other value leaves it
            // unticked.
            bool bData = false;
            if (chartSet.ItemExist(40963) && chartSet.GetUInt(40963) == 1)
                bData = true;

            var current = widget as ITalretecCheckable;
            if (current != null)
            {
                // The flag is applied first and then overridden when the display units entry is 0,
                // so entry 0 with flag 1 ends unticked and disabled. With a nonzero entry,
                // IsEnabled is not touched here.
                current.IsChecked = bData;
                if (nData == 0)
                {
                    current.IsEnabled = false;
                    current.IsChecked = false;
                }
            }

            chartSet.Dispose();
            chartSet = null;
        }
    }
}
