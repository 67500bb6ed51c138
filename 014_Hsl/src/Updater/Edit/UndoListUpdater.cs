/*
 * Rebuilds an UndoRedo drop-down list on each update. It adds the undo entries in reversed order,
 * then a current-position entry, then the redo entries, and it selects the current-position entry.
 * Each entry is a string key translated through the string manager. The redo list updater builds
 * the mirror image, with redo first.
 */
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HslAppModule;
using Talretec.Controls;

namespace Hsl.Updater.Edit
{
	class UndoListUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			var combo = widget as Talretec.Controls.Widgets.UndoRedo;
			if (combo == null)
				return;

			// The list is emptied before anything else, so repeated updates never duplicate
			// entries. With no frame or helper, it stays empty.
			combo.GetImpl().Clear();

			//최대 갯수를 다시 세팅.
			var frame = HslApp.Instance.Current;
			if (frame == null)
				return;

			var uiHelper = frame.GetUIHelper();

			if (uiHelper == null)
				return;

			int limitedCount = 0;

            System.Collections.Generic.List<string> undoStrings = uiHelper.GetUndoRedoItems(false);
            if (undoStrings != null)
			{
                undoStrings.Reverse();	 // 생성 역순서로 뒤집는다. 
                foreach (string undoString in undoStrings)
				{
                    combo.AddItem(HslApp.StringManager.GetString(undoString));
				}
				// The marker's index equals the number of undo entries. For example, undo items
				// [a, b, c] become [c, b, a], and the marker lands at index 3.
				limitedCount = undoStrings.Count;
                undoStrings.Clear(); undoStrings = null;
			}
			else
			{ 
				limitedCount = 0;
			}

			//현재 작업상태를 가르킴.
			combo.AddItem(HslApp.StringManager.GetString("IDS_UNDOREDO_CURRENTWORKPOS"));
			// This selects the current-position entry and not an undo or redo step.
			combo.SelectedIndex = limitedCount;


            System.Collections.Generic.List<string> redoStrings = uiHelper.GetUndoRedoItems(true);
            if (redoStrings != null)
			{
                foreach (string redoString in redoStrings)
				{
                    combo.AddItem(HslApp.StringManager.GetString(redoString));
				}
                redoStrings.Clear(); redoStrings = null;
			}
		}
	}
}
