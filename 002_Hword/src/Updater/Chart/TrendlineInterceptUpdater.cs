using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Chart
{
    /// <summary>
    /// Keeps the trendline intercept check box in step with the engine's trendline parameter set,
    /// and greys it out for trendline types that cannot take a fixed intercept.
    /// </summary>
    internal class TrendlineInterceptUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Check check = widget as Check;
            if (check == null)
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
            // Any stored value other than 1 counts as unchecked.
            bool intercepted = (ps.GetUInt(40967) == 1 ? true : false);

            // Set values for UI.
            check.IsChecked = intercepted;

            // Control state of UI.
            if (fixedType == 2 /* polynomial */ ||
                fixedType == 3 /* power */ ||
                fixedType == 4 /* exponential */ ||
                fixedType == 5 /* moving average */)
            {
                // The extrapolation and forecasting settings are disabled when a polynomial regression, a power regression or a moving average is displayed.
                check.IsEnabled = false;
                // The parameter set is disposed on both exit paths once the values are read; an
                // early return must dispose it too.
                ps.Dispose();
                ps = null;
                return;
            }

            check.IsEnabled = true;
            ps.Dispose();
            ps = null;
        }
    }
}
