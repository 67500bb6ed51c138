/*
 * Parses a number typed into an editable control and sends it to the current frame as the axis
 * minimum value. The double goes under key 40962 in sub-set 40961, nested in sub-set 40966 and
 * then in the SetId set, before ActionId runs. Empty or unparseable text counts as handled and
 * sends nothing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class AxisMinValueActor : HslFrameActor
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
            TalretecParameterSet subSet2 = new TalretecParameterSet(40961);
            double fValue = double.NaN;
            // Parsing follows the current culture, so the decimal separator depends on the locale.
            // Text that does not parse returns true with no action run.
            if (!double.TryParse(sender.Text, out fValue))
            {
                return true;
            }
            subSet2.SetDouble(40962, 11, fValue);
            subSet.SetItemSet(40961, subSet2);
            set.SetItemSet(40966, subSet);
            // The action's result becomes the return value.
            bool retState = frame.ExecuteSetAction(ActionId, set);
            subSet2.Dispose();
            subSet2 = null;
            subSet.Dispose();
            subSet = null;
            set.Dispose();
            set = null;

            return retState;
        }
    }
}
