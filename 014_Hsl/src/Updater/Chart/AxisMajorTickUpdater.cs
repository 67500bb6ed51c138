/*
 * Returns the major tick mark entry for the chart's axis, looked up in the Axis chart set. That
 * set may hold one of three nested groups, and they are tried in a fixed order so the first
 * present group decides. Inside the group the axis set is read, and each set is disposed after its
 * value is taken. A missing frame, helper or chart set gives -1, while a missing group, axis set
 * or tick item gives 0.
 */
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class AxisMajorTickUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return -1;
            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;
            TalretecParameterSet chartSet = uiHelper.GetChartSet(ParameterType.Axis);
            if (chartSet == null)
                return -1;

            int nData = 0;
            // Only one branch runs. If groups 40966 and 40967 both exist, 40967 is never read.
            if(chartSet.ItemExist(40966))
            {
                TalretecParameterSet pSetLine = chartSet.GetItemSet(40966);
                if (pSetLine.ItemExist(40961))
                {
                    TalretecParameterSet pSetAxis = pSetLine.GetItemSet(40961);
                    if (pSetAxis.ItemExist(40966))
                        nData = pSetAxis.GetUInt(40966);
                    // The axis set is disposed inside its own guard, before its parent group and
                    // then the chart set.
                    pSetAxis.Dispose();
                    pSetAxis = null;
                }
                pSetLine.Dispose();
                pSetLine = null;
            }
            else if(chartSet.ItemExist(40967))
            {
                TalretecParameterSet pSetScatter = chartSet.GetItemSet(40967);
                if (pSetScatter.ItemExist(40961))
                {
                    TalretecParameterSet pSetAxis = pSetScatter.GetItemSet(40961);
                    if (pSetAxis.ItemExist(40966))
                        nData = pSetAxis.GetUInt(40966);
                    pSetAxis.Dispose();
                    pSetAxis = null;
                }
                pSetScatter.Dispose();
                pSetScatter = null;
            }
            else if(chartSet.ItemExist(40968))
            {
                TalretecParameterSet pSetBubble = chartSet.GetItemSet(40968);
                if (pSetBubble.ItemExist(40961))
                {
                    TalretecParameterSet pSetAxis = pSetBubble.GetItemSet(40961);
                    if (pSetAxis.ItemExist(40966))
                        nData = pSetAxis.GetUInt(40966);
                    pSetAxis.Dispose();
                    pSetAxis = null;
                }
                pSetBubble.Dispose();
                pSetBubble = null;
            }
            chartSet.Dispose();
            chartSet = null;

            return nData;
        }
    }
}
