/*
 * Sends a check box state to the current frame as the switch for the automatic axis maximum value.
 * The flag goes under key 40963 in sub-set 40961, nested in 40966 and then in the SetId set. The
 * method returns the result of ActionId.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class AxisMaxValueAutoActor : HslFrameActor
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

            // A sender that is not checkable returns false, and nothing is sent.
            ITalretecCheckable sender = args.Sender as ITalretecCheckable;
            if (null == sender)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet subSet = new TalretecParameterSet(40966);
            TalretecParameterSet subSet2 = new TalretecParameterSet(40961);
            // Checked maps to 0 and unchecked to 1. A null IsChecked makes .Value throw
            // InvalidOperationException.
            subSet2.SetUInt(40963, 9, sender.IsChecked.Value ? 0 : 1);
            subSet.SetItemSet(40961, subSet2);
            set.SetItemSet(40966, subSet);
            bool retState = frame.ExecuteSetAction(ActionId, set);
            // The sets are disposed innermost first, and only after ExecuteSetAction has returned.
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
