/*
 * Runs a bracket-gallery item through the group-run helper, asking for a normal-priority update
 * only when that run returns true; bracket categories are indexed 0 to 4.
 */
using System.Windows;
using Talretec.Controls;
using static Talretec.Controls.Views.FrameWindow;

// 常见修饰体对象

namespace MathEditor.Actor.EquationPreset
{
	internal class EquationParenthesisUIActor : MathEditorSelectEditableActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			bool end = this.OnRunGroupItem(args, 54871);
			if (end)
				MathEditorApp.UpdaterManager.Update(4, UpdatePriority.Normal);
			return end;
		}

		protected override int OnGetGroupIndex(string id)
		{
			switch (id)
			{
				case "IDC_Bracket": return 0;                    // 括号
				case "IDC_BracketsWithSeparators": return 1;     // 带分隔符的括号
				case "IDC_SingleBracket": return 2;              // 单支括号
				case "IDC_CasesAndStacks": return 3;             // 分段函数和堆栈
				case "IDC_CommonBrackets": return 4;             // 常见修饰体
			}
			// Unlisted ids, null included, match no case and return -1.
			return -1;
		}
	}
}
