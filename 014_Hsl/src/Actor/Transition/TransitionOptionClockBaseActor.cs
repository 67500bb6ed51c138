using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hsl.Define;
using TalretecParameterSetModule;

namespace Hsl.Actor.Transition
{
    /// <summary>
    /// The clock-style option lists of a transition (clockwise, counter-clockwise, V-shaped):
    /// each list names its transition pattern code; choosing entry n (shown as 1..10) runs the
    /// pattern's sub-option action (TRANSITION_PATTERN_SUB) with the pattern code as the
    /// attribute value and n as its interval.
    /// </summary>
    internal abstract class TransitionOptionClockBaseActor : HslFrameActor
    {
        private readonly int patternCode;

        protected TransitionOptionClockBaseActor(int patternCode)
        {
            this.patternCode = patternCode;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            Talretec.Foundation.Interface.ITalretecSelectable list = args == null ? null : args.Sender as Talretec.Foundation.Interface.ITalretecSelectable;
            int index = list == null ? -1 : list.SelectedIndex;
            if (index < 0)
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(ParameterSetType.PARAMETERSET_ATTR_PATTERN);
            set.SetUInt(HslDef.AttributeItem.ATTR_ITEM_VALUE, (uint)HslDef.AttributeType.ATTR_TYPE_UINT32, patternCode);
            set.SetUInt(HslDef.AttributeItem.ATTR_ITEM_INTERVAL, (uint)HslDef.AttributeType.ATTR_TYPE_UINT32, index + 1);
            bool ret = frame.ExecuteSetAction(HslDef.EntityActionType.TRANSITION_PATTERN_SUB, set);
            set.Dispose();
            return ret;
        }
    }

    /// <summary>
    /// The clockwise option list (transition pattern 22).
    /// </summary>
    internal class TransitionOptionClockwiseListActor : TransitionOptionClockBaseActor
    {
        public TransitionOptionClockwiseListActor() : base(22)
        {
        }
    }
}
