/*
 * Reads the flag and the value from the Value chart set and applies both only if the widget is a
 * text box. The set is disposed in either case.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    /// <summary>
    /// Shows the minor date unit value and disables it while the unit is automatic: the flag is
    /// there and not 1, as MinorDateUnitAutoUpdater reads it.
    /// </summary>
    class MinorDateUnitUpdater : HslUpdater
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
            // For example, flag 0 disables the box, while flag 1 or an absent flag enables it.
            // This matches the automatic check box, which shows ticked only in the first case.
            bool b = false;
            if (chartSet.ItemExist(40964) && chartSet.GetUInt(40964) != 1)
                b = true;

            // An absent value shows as "0" rather than leaving the previous text in place.
            double data = 0.0;
            if (chartSet.ItemExist(40965))
                data = chartSet.GetDouble(40965);

            var textEditable = widget as ITalretecTextEditable;
            if (textEditable != null)
            {
                if (b)
                    textEditable.IsEnabled = false;
                else
                    textEditable.IsEnabled = true;
                textEditable.Text = data.ToString();
            }
            // This line is reached for any widget type, so once the set has been fetched it is
            // always disposed.
            chartSet.Dispose();
            chartSet = null;
        }
    }
}
