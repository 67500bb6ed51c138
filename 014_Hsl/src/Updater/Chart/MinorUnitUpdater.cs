/*
 * Fills the minor unit text box from the value major grid line chart set. The widget must be a
 * text box, and both the minor unit value and its flag must exist. Otherwise the method returns
 * with the box unchanged, disposing the set if it was fetched.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Updater.Chart
{
    /// <summary>
    /// Shows the minor unit as text and disables the box unless the minor-unit flag is 1, which
    /// marks a fixed unit (the automatic check box then shows unticked).
    /// </summary>
    class MinorUnitUpdater : HslUpdater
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
            TalretecParameterSet chartSet = uiHelper.GetChartSet(HslAppModule.ParameterType.ValueMajorGridLine);
            if (chartSet == null)
                return;
            if (!chartSet.ItemExist(40967))
            {
                chartSet.Dispose();
                chartSet = null;
                return;
            }
            if (!chartSet.ItemExist(40966))
            {
                chartSet.Dispose();
                chartSet = null;
                return;
            }
            
            // Only a stored 1 enables the box. A 0 or any other value disables it while the number
            // is still shown.
            bool b = false;
            if (chartSet.GetUInt(40966) == 1)
                b = true;

            if (b)
                textEditable.IsEnabled = true;
            else
                textEditable.IsEnabled = false;

            // The value is read without a default because both items were checked above. A stored
            // 0.5 is written as "0.5" under a culture with a dot separator.
            double data = chartSet.GetDouble(40967);
            textEditable.Text = data.ToString();
            
            chartSet.Dispose();
            chartSet = null;
        }
    }
}
