/*
 * Runs an operator-structure gallery item, requesting a normal-priority update only when the run
 * returns true, and indexes three ids from 0.
 */
using System.Windows;
using Talretec.Controls;
using static Talretec.Controls.Views.FrameWindow;

// 常见运算符结构
namespace MathEditor.Actor.EquationPreset
{
	internal class EquationOperatorUIActor : MathEditorSelectEditableActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			bool end = this.OnRunGroupItem(args, 54875);
			if (end)
				MathEditorApp.UpdaterManager.Update(4, UpdatePriority.Normal);
			return end;
		}

		protected override int OnGetGroupIndex(string id)
		{
			switch (id)
			{
				// The accent actor gives this id 1, so indices are per actor.
				case "IDC_BoxedFormulas": return 0;              // 方框公式
				case "IDC_OperatorStructures": return 1;              // 运算符
				case "IDC_CommonOperatorStructures": return 2;        // 常见运算符结构
			}
			return -1;
		}
	}
}
