/*
 * Sends all four text-box margins to the active frame in one set action. Each margin is read from
 * a spin control found under the sender's grandparent, passed through HwordUtil.CalcDecrease and
 * then ConvertEmuToTwip, and stored as a float in a nested set 112. That set is attached to set 34
 * as item 554 before ExecuteSetAction runs with this actor's ActionId.
 */
using System;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HwordDefine;

namespace Hword.Actor.Shape
{
	class DecreaseMarginAllActor : HwordFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
			{
				return false;
			}
			TalretecParameterSet parameterSet = new TalretecParameterSet(34);
			TalretecParameterSet cell = new TalretecParameterSet(112);

			cell.SetFloat(5, 10, GetValue(args.Sender, "IDC_TextBoxMarginLeft"));
			cell.SetFloat(7, 10, GetValue(args.Sender, "IDC_TextBoxMarginTop"));
			cell.SetFloat(6, 10, GetValue(args.Sender, "IDC_TextBoxMarginRight"));
			cell.SetFloat(8, 10, GetValue(args.Sender, "IDC_TextBoxMarginBottom"));
			parameterSet.SetItemSet(554, cell);
			bool executeResult = frame.ExecuteSetAction(ActionId, parameterSet);
			cell.Dispose();
			cell = null;
			parameterSet.Dispose();
			parameterSet = null;
			return executeResult;

		}

		private float GetValue(Talretec.Controls.Views.View view, string id)
		{
			if (view == null)
				return 0f;
			if (view.Parent == null)
				return 0f;
			if (view.Parent.Parent == null)
				return 0f;
			Talretec.Controls.Widgets.Spin spin = view.Parent.Parent.Find(id, true) as Talretec.Controls.Widgets.Spin;
			if (spin == null)
				return 0f;
			string valueText = Talretec.Controls.UnitTypeConverter.ValueToString(spin.Value, spin.Unit, spin.BaseUnit, spin.Precision, spin.Ratio);
			Double dVal = Convert.ToDouble(valueText);
			return Hword.Util.HwordUnitConverter.ConvertEmuToTwip(HwordUtil.CalcDecrease(spin, dVal));
		}
	}
}
