/*
 * Holds a check-box actor that sends an on/off flag, a 3D depth actor that passes its value
 * through as a float, and a reset actor that adds nothing to HslActor.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
namespace Hsl.Actor.Shape
{
	class FlatTextActor : HslFrameActor
	{
		/// <summary>
		/// An indeterminate check box (IsChecked has no value) counts as checked and sends 1. The
		/// set is disposed after ExecuteSetAction, and that call's result is returned.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			HslFrame frame = HslApp.Instance.Current;
			if (frame == null)
				return false;
			
			Check check = args.Sender as Check;
			if (check == null)
				return false;
			 
			TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
			bool bChecked = true;
			if (check.IsChecked.HasValue) {
				bChecked = check.IsChecked.Value;
			}
			set.SetInt(16402, 5, bChecked ? 1 : 0);
			bool bResult = frame.ExecuteSetAction(ActionId, set);
			set.Dispose();
			set = null;
			return bResult;
		}
    }

	class LightDepthSizeActor : Shape3DNumberEditableCommonActor
	{
		protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value) {
			TalretecParameterSetModule.TalretecParameterSet set = new TalretecParameterSetModule.TalretecParameterSet(SetId);
			set.SetFloat(40967, 10, Convert.ToSingle(value));
			return set;
		}
	}

	class ResetShape3DEffectActor : HslActor
	{
	}
}
