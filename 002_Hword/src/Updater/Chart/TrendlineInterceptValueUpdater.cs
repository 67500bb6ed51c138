/*
 * Shows and enables the trendline intercept value box from the active frame's trendline set. The
 * value appears only when item 40967 is 1. The box is then disabled anyway for trendline types 2
 * to 5.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Chart
{
    internal class TrendlineInterceptValueUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecTextEditable textEditable = widget as ITalretecTextEditable;
            if (textEditable == null)
                return;

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
                return;

            HwordUIHelper helper = activeFrame.FrameProxy.GetUIHelper();
            if (helper == null)
                return;

            TalretecParameterSet ps = helper.GetParameterSet(ParameterType.ParameterSet_Trendline);
            if (ps == null)
                return;

            // Get values.
            int fixedType = ps.GetUInt(40961);
            bool intercepted = (ps.GetUInt(40967) == 1 ? true : false);

            // Set values for UI.
            if(intercepted == true)
            {
                double value = ps.GetDouble(40968);
                // The format keeps at least one and at most four decimals: 3 shows as "3.0", 2.5
                // as "2.5" and 1.234567 as "1.2346", with the current culture's decimal separator.
                textEditable.Text = string.Format("{0:0.0###}", value);
                // This enabling is undone below when the trendline type is 2 to 5, which leaves
                // the value visible but not editable.
                textEditable.IsEnabled = true;
            }
            else
            {
                // With no intercept set, the box shows a fixed 0.0 and stays disabled.
                textEditable.Text = "0.0";
                textEditable.IsEnabled = false;
            }

            // Control state of UI.
            if (fixedType == 2 /* polynomial */ ||
                fixedType == 3 /* power */ ||
                fixedType == 4 /* exponential */ ||
                fixedType == 5 /* moving average */)
            {
                // if the extrapolation and forecasting settings are disabled.
                textEditable.IsEnabled = false;
            }

            ps.Dispose();
            ps = null;
        }
    }
}
