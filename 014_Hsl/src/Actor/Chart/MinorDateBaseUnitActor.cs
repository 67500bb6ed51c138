/*
 * Sends a combo box's selected index to the current frame under key 40967 in sub-set 40968, inside
 * the SetId set, and returns the result of ActionId.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class MinorDateBaseUnitActor : HslFrameActor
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
            // A sender that is not select-editable leaves the sub-set empty, but the sub-set is
            // still attached and the action still runs.
            ITalretecSelectEditable sender = args.Sender as ITalretecSelectEditable;
            if (null != sender)
            {
                // SelectedIndex is sent as it is, with no check for -1 and no remapping.
                subSet.SetUInt(40967, 9, sender.SelectedIndex);
            }
            set.SetItemSet(40968, subSet);
            bool retState = frame.ExecuteSetAction(ActionId, set);
            // The sets are disposed after ExecuteSetAction has returned.
            subSet.Dispose();
            subSet = null;
            set.Dispose();
            set = null;

            return retState;
        }
    }
}
