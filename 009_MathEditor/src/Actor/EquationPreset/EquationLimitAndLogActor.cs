/*
 * Runs a limit-and-log gallery item and requests a normal-priority update only when the run
 * returns true; just two ids are indexed.
 */
using System.Windows;
using Talretec.Controls;
using static Talretec.Controls.Views.FrameWindow;

// 常见极限和对数函数

namespace MathEditor.Actor.EquationPreset
{
	internal class EquationLimitAndLogActor : MathEditorSelectEditableActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			bool end = this.OnRunGroupItem(args, 54874);
			if (end)
				MathEditorApp.UpdaterManager.Update(4, UpdatePriority.Normal);
			return end;
		}

		protected override int OnGetGroupIndex(string id)
		{
			switch (id)
			{
				case "IDC_Function": return 0;                      // 函数
				case "IDC_CommonFunc": return 1;                    // 常见极限和对数函数
			}
			// Every other id, including unknown ones, gives -1.
			return -1;
		}
	}
}
