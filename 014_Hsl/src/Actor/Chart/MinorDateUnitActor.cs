/*
 * Parses a number typed into an editable control and sends it to the current frame under key 40965
 * in sub-set 40968, inside the SetId set. It returns the result of ActionId. Unlike the major date
 * interval, this value has no upper cap, and empty or unparseable text sends nothing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class MinorDateUnitActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet subSet = new TalretecParameterSet(40968);
            // A sender that is not text-editable is not rejected: the empty sub-set is still sent
            // and the action runs.
            ITalretecTextEditable sender = args.Sender as ITalretecTextEditable;
            if (null != sender)
            {
                // Empty text disposes both sets and returns true, so a cleared field is not a
                // failure.
                if (string.IsNullOrEmpty(sender.Text))
                {
                    subSet.Dispose();
                    subSet = null;
                    set.Dispose();
                    set = null;
                    return true;
                }
                double fValue = double.NaN;
                // Parsing follows the current culture. Text that does not parse returns true
                // without running the action.
                if (!double.TryParse(sender.Text, out fValue))
                {
                    return true;
                }
                subSet.SetDouble(40965, 11, fValue);
            }

            set.SetItemSet(40968, subSet);
            // The return value is the frame action's result.
            bool retState = frame.ExecuteSetAction(ActionId, set);
            subSet.Dispose();
            subSet = null;
            set.Dispose();
            set = null;

            return retState;
        }
    }
}
