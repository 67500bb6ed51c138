/*
 * Sends a width value from a number-editable control to the active frame through the spin-change
 * helper, under this actor's ActionId.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class ShapeWidthActor : HwordNumberEditableActor
    {
        #region Override

        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            // OnGetParameterSet writes the value, narrowed to float, as the width item of the
            // object-size entry in a new set with id SetId, and returns that set to the caller.
            TalretecParameterSet set = new TalretecParameterSet(SetId);
            set.SetFloat((int)TalretecActionSet.kSetObjSize, (int)TalretecSizeItemID.kWidth, (float)value);
            return set;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            // Only Previous_Drag commands are skipped here; other command types go on.
            if (args.CommandType == CommandType.Previous_Drag)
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
