/*
 * Sends a check box state to the current frame under key 40964 in sub-set 40966, inside the SetId
 * set, and returns the result of ActionId.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class MajorUnitAutoActor : HslFrameActor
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

            // A sender that is not checkable returns false before any set is built.
            ITalretecCheckable sender = args.Sender as ITalretecCheckable;
            if (null == sender)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet subSet = new TalretecParameterSet(40966);
            // Checked maps to 0 and unchecked to 1. IsChecked must hold a value, because .Value on
            // a null state throws InvalidOperationException.
            subSet.SetUInt(40964, 9, sender.IsChecked.Value ? 0 : 1);
            set.SetItemSet(40966, subSet);
            bool retState = frame.ExecuteSetAction(ActionId, set);
            // The sets are disposed after the action has returned.
            subSet.Dispose();
            subSet = null;
            set.Dispose();
            set = null;

            return retState;
        }
    }
}
