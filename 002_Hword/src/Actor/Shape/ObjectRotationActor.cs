/*
 * Applies a rotation angle from a number-editable control to the active frame by passing the
 * control's value to the spin-change helper under this actor's ActionId.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class ObjectRotationActor : HwordNumberEditableActor
    {
        #region Override

        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            // OnGetParameterSet stores the value, narrowed to float, as the degree item of a new
            // set with id SetId, and returns the set undisposed.
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            set.SetFloat((int)TalretecActionSet.kSetObjectDegree, (int)TalretecDegreeItemID.kDegreeValue, (float)value);
            return set;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            // Commands that CommandTypeUtil classes as previous are ignored and report false.
            if (Talretec.Controls.CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            ITalretecNumberEditable number = args.Sender as ITalretecNumberEditable;
            if (number == null)
            {
                return false;
            }

            return HwordFrameWidgetEventHandleHelper.OnSpinChange(frame.FrameProxy, ActionId, number.Value);
        }
        #endregion
    }
}
