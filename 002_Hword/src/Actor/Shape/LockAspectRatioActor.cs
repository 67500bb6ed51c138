/*
 * Turns the checked state of the sending checkbox into a lock-aspect-ratio set action on the
 * active frame. It returns false when the arguments, the active frame or a checkable sender is
 * missing.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using Hword.Util;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class LockAspectRatioActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            ITalretecCheckable checkbox = args.Sender as ITalretecCheckable;
            if (checkbox == null)
            {
                return false;
            }
            bool? isChecked = checkbox.IsChecked;

            TalretecParameterSet set = new TalretecParameterSet((int)TalretecActionSet.kSetShapeLockAspectRatio);
            // The checked state is stored as an unsigned flag: 1 when checked and 0 otherwise.
            set.SetUInt((int)TalretecActionSet.kSetShapeLockAspectRatio, (int)TalretecArSetItemID.kChecked, (isChecked.Value ? 1 : 0));
            bool isExecute = frame.ExecuteSetAction((int)TalretecOfficeActionSet.kLockAspectRatio, set);

            // The set is disposed once the frame has executed it, and only the result is kept.
            set.Dispose();
            set = null;

            return isExecute;
        }
    }
}
