/*
 * Runs a function-gallery item through the group-run helper, requesting a normal-priority update
 * only when that run returns true; the switch numbers each function category from 0.
 */
using System.Windows;
using Talretec.Controls;
using static Talretec.Controls.Views.FrameWindow;

// 常见函数

namespace MathEditor.Actor.EquationPreset
{
	internal class EquationFunctionUIActor : MathEditorSelectEditableActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			bool end = this.OnRunGroupItem(args, 54872);
			if (end)
				MathEditorApp.UpdaterManager.Update(4, UpdatePriority.Normal);
			return end;
		}

		protected override int OnGetGroupIndex(string id)
		{
			switch (id)
			{
				case "IDC_TrigFunc": return 0;                      // 三角函数
				case "IDC_InverseFunc": return 1;                   // 反三角函数
				case "IDC_HyperbolicFunc": return 2;                // 双曲线函数
				case "IDC_InverseHyperbolicFunc": return 3;         // 反双曲线函数
				// The limit-and-log actor maps this same id to 1, so indices are per actor.
				case "IDC_CommonFunc": return 4;                    // 常见函数
			}
			return -1;
		}
	}
}
