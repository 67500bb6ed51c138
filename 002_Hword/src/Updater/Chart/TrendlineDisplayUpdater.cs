/*
 * Drives the trendline dialog's display checkboxes from the active frame's trendline set. Each
 * subclass chooses which item its box shows: 40969 for the equation and 40970 for R squared. A
 * moving-average trendline disables the box. Any other type enables it and checks it when the item
 * holds 1.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Chart
{
    internal class TrendlineDisplayUpdater : HwordUpdater
    {
        protected int setId = -1;

        protected TrendlineDisplayUpdater(int setId)
        {
            this.setId = setId;
        }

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

            // Get values
            int type = ps.GetUInt(40961);

            // Control state of UI.
            if (type == 5 /* moving average */)
            {
                // The display settings are disabled if the trend line type setting is set to "Moving Average"
                check.IsEnabled = false;
                // The checked state is left untouched on this path, so the box keeps whatever it
                // showed before.
                ps.Dispose();
                ps = null;
                return;
            }

            // Any stored value other than 1, such as 0 or 2, leaves the box unchecked.
            check.IsEnabled = true;

            // Set values for UI.
            check.IsChecked = (ps.GetUInt(setId) == 1 ? true : false);

            ps.Dispose();
            ps = null;
        }
    }

    internal class TrendlineDisplayEquationUpdater : TrendlineDisplayUpdater
    {
        public TrendlineDisplayEquationUpdater() :
            base(40969)
        {
        }
    }

    internal class TrendlineDisplayRSquaredUpdater : TrendlineDisplayUpdater
    {
        public TrendlineDisplayRSquaredUpdater() :
            base(40970)
        {
        }
    }
}
