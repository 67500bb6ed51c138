/*
 * Handles the absolute-height spin. OnGetParameterSet stores the value as a float in item 1 of the
 * set named by SetId. OnRun instead passes the spin's current value straight to OnSpinChange on
 * the active frame's proxy with this actor's ActionId.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Hser = TalretecParameterSetModule;
using HAP = HwordAppModule;
using HDF_CD = HwordDefine.HwordCoreDef;

namespace Hword.Actor.Shape
{
	class ShapeAbsoluteHeightSpinActor : HwordNumberEditableActor
	{
        protected override Hser.TalretecParameterSet OnGetParameterSet(double value)
        {
            Hser.TalretecParameterSet paramSet = new Hser.TalretecParameterSet(SetId);

            paramSet.SetFloat(1, 10, (float)value);

            return paramSet;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }
            // Events of type Previous_Drag return false, so only other command types reach the
            // spin-change helper.
            if (args.CommandType == CommandType.Previous_Drag)
            {
                return false;
            }
            ITalretecNumberEditable editable = args.Sender as ITalretecNumberEditable;
            if (editable == null)
            {
                return false;
            }

            return HAP.HwordFrameWidgetEventHandleHelper.OnSpinChange(frame.FrameProxy, ActionId, editable.Value);
        }
	}
}
