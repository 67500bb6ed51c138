/*
 * Fills the minimum-date text box from the Value chart set and enables it only when the nested
 * axis set holds flag 1. The text box cast happens before the chart set is fetched, and both sets
 * are disposed after the reads.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    class AxisMinDateUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
                return;
            HslAppModule.HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
                return;
            // This check runs before any set is fetched, so there is nothing to dispose when it
            // returns.
            ITalretecTextEditable textEditable = widget as ITalretecTextEditable;
            if (textEditable == null)
                return;
            TalretecParameterSet chartSet = uiHelper.GetChartSet(HslAppModule.ParameterType.Value);
            if (chartSet == null)
                return;
            if (!chartSet.ItemExist(40961))
            {
                chartSet.Dispose();
                chartSet = null;
                return;
            }
            TalretecParameterSet axisSet = chartSet.GetItemSet(40961);

            // A flag of 1 marks a fixed minimum, which leaves the box editable; an absent flag
            // counts as automatic, as AxisMinDateAutoUpdater reads it.
            bool b = false;
            if (axisSet.ItemExist(40961) && axisSet.GetUInt(40961) == 1)
                b = true;

            if (b)
                textEditable.IsEnabled = true;
            else
                textEditable.IsEnabled = false;

            // The date is read from the chart set itself, not from the axis set. An absent item
            // clears the box rather than keeping its old text.
            string strData = "";
            if (chartSet.ItemExist(40970))
                strData = chartSet.GetString(40970);
            textEditable.Text = strData;

            axisSet.Dispose();
            axisSet = null;
            chartSet.Dispose();
            chartSet = null;
        }
    }
}
