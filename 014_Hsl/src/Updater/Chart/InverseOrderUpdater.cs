/*
 * Drives the check box for reversing the axis order. OnIsChecked reads the order flag from the
 * axis set inside the first present one of three groups of the Axis chart set, disposing each
 * nested set after use, and ticks the box for every value except 1. OnIsEnabled works on its own,
 * from the chart type alone. It turns the box off for 3D charts and for the chart type pair with
 * key 5 and value 4 to 6.
 */
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class InverseOrderUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return false;
            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return false;
            TalretecParameterSet chartSet = uiHelper.GetChartSet(ParameterType.Axis);
            if (chartSet == null)
                return false;
            // This stays 0 when no group, axis set or item is found, so the box then shows ticked.
            int nData = 0;
            if(chartSet.ItemExist(40966))
            {
                TalretecParameterSet pSet = chartSet.GetItemSet(40966);
                if (pSet.ItemExist(40961))
                {
                    TalretecParameterSet pSetAxis = pSet.GetItemSet(40961);
                    if (pSetAxis.ItemExist(40965))
                        nData = pSetAxis.GetUInt(40965);
                    pSetAxis.Dispose();
                    pSetAxis = null;
                }
                pSet.Dispose();
                pSet = null;
            }
            else if(chartSet.ItemExist(40967))
            {
                TalretecParameterSet pSetX = chartSet.GetItemSet(40967);
                if (pSetX.ItemExist(40961))
                {
                    TalretecParameterSet pSetAxis = pSetX.GetItemSet(40961);
                    if (pSetAxis.ItemExist(40965))
                        nData = pSetAxis.GetUInt(40965);
                    pSetAxis.Dispose();
                    pSetAxis = null;
                }
                pSetX.Dispose();
                pSetX = null;
            }
            else if(chartSet.ItemExist(40968))
            {
                TalretecParameterSet pSetX = chartSet.GetItemSet(40968);
                if (pSetX.ItemExist(40961))
                {
                    TalretecParameterSet pSetAxis = pSetX.GetItemSet(40961);
                    if (pSetAxis.ItemExist(40965))
                        nData = pSetAxis.GetUInt(40965);
                    pSetAxis.Dispose();
                    pSetAxis = null;
                }
                pSetX.Dispose();
                pSetX = null;
            }
            chartSet.Dispose();
            chartSet = null;

            // For example, a stored 1 unticks the box, while 0, 2 or an absent item all tick it.
            bool b = true;
            if (nData == 1)
                b = false;
            return b;
        }

        protected override bool OnIsEnabled()
        {
            // With no frame or helper the box is disabled rather than enabled.
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return false;
            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return false;

            //暂且先算上3Dchart
            if (uiHelper.Is3DChart() == true)
                return false;

            // The box is disabled when Key is 5 and Value is 4, 5 or 6. Any other Key, or Key 5
            // with Value 3 or 7, keeps it enabled.
            KeyValuePair<int, int> chartType = uiHelper.GetChangeChartIndex();
            return chartType.Key != 5 || chartType.Value < 4 || chartType.Value > 6;
        }
    }
}
