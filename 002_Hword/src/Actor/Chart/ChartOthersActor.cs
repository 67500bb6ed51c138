/*
 * Three property pane actors for 3D chart view settings. Each puts one value into a 40972 set
 * nested in the actor's SetId set and executes ActionId on the active frame. The two rotation
 * actors send a float from a number editor, as item 40965 for X and item 40966 for Y. The
 * right-angle axes actor sends a checkbox state as item 40964.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    /// <summary>
    /// 透视X轴旋转
    /// </summary>

    internal class Chart3DRotationXActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            // Unlike the other actors, a sender that is not a number editor does not fail the run:
            // the rotation stays 0 and is still sent.
            ITalretecNumberEditable iTalretecEditable = args.Sender as ITalretecNumberEditable;
            float nValue = 0.0f;
            if (iTalretecEditable != null)
            {
                // Convert.ToSingle narrows the editor value to float, so 30 becomes 30f. A value
                // that cannot be converted throws.
                nValue = Convert.ToSingle(iTalretecEditable.Value);
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet set3DRotation = new TalretecParameterSet(40972);
            set3DRotation.SetFloat(40965, 10, nValue);
            set.SetItemSet(40972, set3DRotation);
            bool result = activeFrame.ExecuteSetAction(this.ActionId, set);
            set3DRotation.Dispose();
            set3DRotation = null;
            set.Dispose();
            set = null;

            return result;
        }
    }

    /// <summary>
    /// 透视Y轴旋转
    /// </summary>

    internal class Chart3DRotationYActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            // As with X, a missing number editor sends a Y rotation of 0.
            ITalretecNumberEditable iTalretecEditable = args.Sender as ITalretecNumberEditable;
            float nValue = 0.0f;
            if (iTalretecEditable != null)
            {
                nValue = Convert.ToSingle(iTalretecEditable.Value);
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet set3DRotation = new TalretecParameterSet(40972);
            set3DRotation.SetFloat(40966, 10, nValue);
            set.SetItemSet(40972, set3DRotation);
            bool result = activeFrame.ExecuteSetAction(this.ActionId, set);
            
            set3DRotation.Dispose();
            set3DRotation = null;

            set.Dispose();
            set = null;

           return result;
    }
  }

    /// <summary>
    /// 直角坐标轴 3D效果开启关闭
    /// </summary>
    internal class RightAngleAxesActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            // This requires a Check control specifically; any other sender returns false.
            Check iTalretecEditable = args.Sender as Check;
            if (iTalretecEditable == null)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet set3DRotation = new TalretecParameterSet(40972);
            // Checked sends 1; unchecked or null sends 0.
            set3DRotation.SetUInt(40964, 9, iTalretecEditable.IsChecked==true? 1 : 0);
            set.SetItemSet(40972, set3DRotation);
            bool result = activeFrame.ExecuteSetAction(this.ActionId, set);

            set3DRotation.Dispose();
            set3DRotation = null;

            set.Dispose();
            set = null;

            return result;
        }
    }
}
