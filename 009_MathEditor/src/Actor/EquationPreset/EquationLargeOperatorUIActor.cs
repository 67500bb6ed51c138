/*
 * Handles the large-operator gallery: the chosen item is run through the group-run helper, a
 * normal-priority update follows only on a true result, and each category id gets a zero-based
 * index.
 */
using System.Windows;
using Talretec.Controls;
using static Talretec.Controls.Views.FrameWindow;

// 常见和积和交并大型运算符

namespace MathEditor.Actor.EquationPreset
{
	internal class EquationLargeOperatorUIActor : MathEditorSelectEditableActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			bool end = this.OnRunGroupItem(args, 54870);
			if (end)
				MathEditorApp.UpdaterManager.Update(4, UpdatePriority.Normal);
			return end;
		}

		protected override int OnGetGroupIndex(string id)
		{
			switch (id)
			{
				case "IDC_Summation": return 0;                  // 求和
				case "IDC_ProductsAndCoProducts": return 1;      // 积和余积
				case "IDC_UnionsAndIntersections": return 2;     // 并集和交集
				case "IDC_OtherLargeOperators": return 3;        // 其他大型运算符
				case "IDC_CommonLargeOperators": return 4;       // 常见大型运算符
			}
			// Ids outside these five cases return -1.
			return -1;
		}
	}
}
