/*
 * Sends a check box state to the current frame under key 40962 in sub-set 40968, inside the SetId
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
    class MajorDateUnitAutoActor : HslFrameActor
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
            // A sender that is not checkable leaves the sub-set empty, and the action still runs
            // with it.
            ITalretecCheckable sender = args.Sender as ITalretecCheckable;
            if (null != sender)
            {
                // Checked gives 0 and unchecked gives 1. A null IsChecked makes .Value throw
                // InvalidOperationException.
                subSet.SetUInt(40962, 9, ((sender.IsChecked.Value) ? 0 : 1));
            }
            set.SetItemSet(40968, subSet);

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
