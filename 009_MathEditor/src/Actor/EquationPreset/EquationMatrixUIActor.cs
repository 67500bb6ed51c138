/*
 * Runs a matrix-gallery item through the group-run helper, asking for a normal-priority update
 * only on a true result, and gives each matrix category id a zero-based index from 0 to 4.
 */
using System.Windows;
using Talretec.Controls;
using static Talretec.Controls.Views.FrameWindow;

// 空白矩阵

namespace MathEditor.Actor.EquationPreset
{
	internal class EquationMatrixUIActor : MathEditorSelectEditableActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			bool end = this.OnRunGroupItem(args, 54876);
			if (end)
				MathEditorApp.UpdaterManager.Update(4, UpdatePriority.Normal);
			return end;
		}

		protected override int OnGetGroupIndex(string id)
		{
			switch (id)
			{
				case "IDC_EmptyMatrices": return 0;                  // 空白矩阵
				case "IDC_Dots": return 1;                           // dots
				case "IDC_IdentityMatrices": return 2;               // 基本矩阵
				case "IDC_MatricesWidthBrackets": return 3;          // 带括号的矩阵
				case "IDC_SparseMatrices": return 4;                 // 稀疏矩阵
			}
			// Any id not listed maps to -1.
			return -1;
		}
	}
}
