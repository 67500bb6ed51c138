/*
 * Sends a check box state to the current frame under key 40962 in sub-set 40970, nested in the
 * SetId set, and returns the result of ActionId.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Hsl.Actor.Chart
{
    class LegendOverlayActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
            {
                return false;
            }

            Hsl.HslFrame frame = Hsl.HslApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            // A sender that is not checkable returns false before any set is built.
            Talretec.Foundation.Interface.ITalretecCheckable checkable = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
            if (null == checkable)
            {
                return false;
            }
            bool? isChecked = checkable.IsChecked;

            TalretecParameterSet set = new TalretecParameterSet(SetId);
            TalretecParameterSet subSet = new TalretecParameterSet(40970);
            // This mapping is direct, unlike the Auto actors: checked gives 1 and unchecked gives
            // 0. A null IsChecked makes .Value throw InvalidOperationException.
            subSet.SetUInt(40962, 9, (isChecked.Value ? 1 : 0));
            set.SetItemSet(40970, subSet);
            bool retState = frame.ExecuteSetAction(ActionId, set);
            // Both sets are disposed after the action has returned.
            subSet.Dispose();
            set.Dispose();

            return retState;
        }
    }
}
