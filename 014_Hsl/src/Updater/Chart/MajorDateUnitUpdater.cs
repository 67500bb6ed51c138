/*
 * Fills the major date unit text box from the Value chart set. It enables or disables the box from
 * the same flag the automatic check box reads, and disposes the set after the reads.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    /// <summary>
    /// Shows the major date unit value and disables it while the unit is automatic: the flag is
    /// there and not 1, as MajorDateUnitAutoUpdater reads it.
    /// </summary>
    class MajorDateUnitUpdater : HslUpdater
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
            TalretecParameterSet chartSet = uiHelper.GetChartSet(HslAppModule.ParameterType.Value);
            if (chartSet == null)
                return;
            // An absent flag leaves the box enabled, which matches the unticked automatic check
            // box for that case.
            bool b = false;
            if (chartSet.ItemExist(40962) && chartSet.GetUInt(40962) != 1)
                b = true;

            // An absent value shows as "0". Other values go through double.ToString, so 7 shows as
            // "7" and 1.5 as "1.5" under a culture with a dot separator.
            double data = 0.0f;
            if (chartSet.ItemExist(40963))
                data = chartSet.GetDouble(40963);

            var textEditable = widget as ITalretecTextEditable;
            if (textEditable != null)
            {
                if (b)
                    textEditable.IsEnabled = false;
                else
                    textEditable.IsEnabled = true;
                textEditable.Text = data.ToString();
            }
            chartSet.Dispose();
            chartSet = null;
        }
    }
}
