using System;
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using Talretec.Controls;

namespace Hword.Actor.Edit
{
	/// <summary>
	/// Undo/Redo UndoList Actor
	/// </summary>
	class UndoListActor : HwordFrameActor
	{
		#region - Run(...)

		/// <summary>
		/// Undo/Redo UndoList Actor Action
		/// </summary>
		/// <param name="args">Undo/Redo UndoList가 선택되어 발생된 이벤트 정보</param>
		/// <returns>취소 성공 여부</returns>
		protected override bool OnRun(Talretec.Controls.RunEventArgs args)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
			{
				return false;
			}

			UndoRedo sender = (args.Sender as UndoRedo);
			if (sender == null)
			{
				return false;
			}

			// The list index is zero-based while the engine takes a step count, so selecting the
			// first entry undoes one step.
			int index = sender.SelectedIndex + 1;

			TalretecParameterSet set = new TalretecParameterSet(13);
			set.SetInt(512, 4, index);
			set.SetInt(513, 9, 0);
			// The set is disposed after execution whatever the result, so the action must not keep
			// a reference to it.
			bool result = frame.ExecuteSetAction(53760, set);
			set.Dispose();
			set = null;
			return result;
		}

		#endregion
	}
}
