using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    /// <summary>
    /// Fills the maximum-date text box and disables it unless the axis set's flag is 1, which
    /// marks a fixed maximum (the automatic check box then shows unticked).
    /// </summary>
    class AxisMaxDateUpdater : HslUpdater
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
            ITalretecTextEditable textEditable = widget as ITalretecTextEditable;
            if (textEditable == null)
                return;
            TalretecParameterSet chartSet = uiHelper.GetChartSet(HslAppModule.ParameterType.Value);
            if (chartSet == null)
                return;
            // Leaves the box untouched when the chart has no axis subset.
            if (!chartSet.ItemExist(40961))
            {
                chartSet.Dispose();
                chartSet = null;
                return;
            }
            TalretecParameterSet axisSet = chartSet.GetItemSet(40961);

            // A flag of 1 marks a fixed maximum, which leaves the box editable; an absent flag
            // counts as automatic, as AxisMaxDateAutoUpdater reads it.
            bool b = false;
            if (axisSet.ItemExist(40963) && axisSet.GetUInt(40963) == 1)
                b = true;

            if (b)
                textEditable.IsEnabled = true;
            else
                textEditable.IsEnabled = false;

            string strData = "";
            // A missing stored string shows as empty rather than keeping stale text.
            if (chartSet.ItemExist(40971))
                strData = chartSet.GetString(40971);
            textEditable.Text = strData;

            // Inner set first, then outer. Every exit path disposes what it obtained.
            axisSet.Dispose();
            axisSet = null;
            chartSet.Dispose();
            chartSet = null;
        }
    }
}
