/*
 * Sends the text of an editable control to the current frame as the axis minimum date. The text
 * goes under key 40970 in sub-set 40968, which is nested in the SetId set, and the method returns
 * the result of ActionId.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class AxisMinDateActor : HslFrameActor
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

            // A sender that is not text-editable returns false before anything is built.
            ITalretecTextEditable sender = args.Sender as ITalretecTextEditable;
            if (null == sender)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet subSet = new TalretecParameterSet(40968);
            // Empty text is not filtered out, so an empty string reaches the action unchanged.
            subSet.SetString(40970, sender.Text);
            set.SetItemSet(40968, subSet);
            bool retState = frame.ExecuteSetAction(ActionId, set);
            // The sets are disposed innermost first, after the action has returned.
            subSet.Dispose();
            subSet = null;
            set.Dispose();
            set = null;

            return retState;
        }
    }
}
