/*
 * Parses a number typed into an editable control and sends it to the current frame under key 40967
 * in sub-set 40966, inside the SetId set. It returns the result of ActionId. Empty or unparseable
 * text counts as handled and sends nothing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class MinorUnitActor : HslFrameActor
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

            // A sender that is not text-editable returns false.
            ITalretecTextEditable sender = args.Sender as ITalretecTextEditable;
            if (null == sender)
            {
                return false;
            }
            // Empty text returns true, so clearing the field does not count as a failure.
            if (string.IsNullOrEmpty(sender.Text))
            {
                return true;
            }

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet subSet = new TalretecParameterSet(40966);
            double fValue = double.NaN;
            // Parsing follows the current culture's number format. Text that does not parse
            // returns true with no action run, and no range limit is applied.
            if (!double.TryParse(sender.Text, out fValue))
            {
                return true;
            }
            subSet.SetDouble(40967, 11, fValue);
            set.SetItemSet(40966, subSet);
            // The sets are disposed only after this call has returned.
            bool retState = frame.ExecuteSetAction(ActionId, set);
            subSet.Dispose();
            subSet = null;
            set.Dispose();
            set = null;

            return retState;
        }
    }
}
