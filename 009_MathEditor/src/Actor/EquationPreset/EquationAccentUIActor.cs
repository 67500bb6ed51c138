/*
 * Runs an item from the accent gallery group and maps each gallery id to its zero-based position;
 * an update with code 4 is queued at normal priority only when the run returns true.
 */
using System.Windows;
using Talretec.Controls;
using static Talretec.Controls.Views.FrameWindow;

// 常见重音符对象

namespace MathEditor.Actor.EquationPreset
{
	internal class EquationAccentUIActor : MathEditorSelectEditableActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			bool end = this.OnRunGroupItem(args, 54873);
			if (end)
				MathEditorApp.UpdaterManager.Update(4, UpdatePriority.Normal);
			return end;
		}

		protected override int OnGetGroupIndex(string id)
		{
			switch (id)
			{
				case "IDC_Accent": return 0;                      // 重音符
				case "IDC_BoxedFormulas": return 1;               // 方框公式
				case "IDC_OverAndUnderbars": return 2;            // 上划线与下划线
				case "IDC_CommonAccentObject": return 3;          // 常见重音符对象
			}
			// Any other id yields -1.
			return -1;
		}
	}
}
