/*
 * Parses an interval typed into an editable control, caps it at 30000, and sends it to the current
 * frame under key 40963 in sub-set 40968, inside the SetId set. The method returns the result of
 * ActionId. Empty or unparseable text counts as handled, and nothing is sent.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class MajorDateUnitActor : HslFrameActor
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
            ITalretecTextEditable sender = args.Sender as ITalretecTextEditable;
            // A sender that is not text-editable is not rejected: the empty sub-set is still
            // attached and the action runs.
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
                // Parsing follows the current culture's number format. Text that does not parse
                // returns true without running the action.
                if (!double.TryParse(sender.Text, out fValue))
                {
                    return true;
                }

                // Values at or above 30000 are clamped. For example, 45000 becomes 30000, while
                // 29999.5 is kept as it is. There is no lower bound, so zero or negative values
                // pass through.
                int iMaxInterval = 30000;
                if (fValue >= iMaxInterval)
                {
                    fValue = iMaxInterval;
                }
                subSet.SetDouble(40963, 11, fValue);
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
