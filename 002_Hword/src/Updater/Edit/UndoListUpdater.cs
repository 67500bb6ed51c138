/*
 * Rebuilds the undo/redo list widget from the active frame's UI helper on every update.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.Edit
{
    class UndoListUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwordFrame oFrame = HwordFrameManager.Instance.ActiveFrame;
            if (oFrame == null)
                return;

            UndoRedo oMenuItem = widget as UndoRedo;
            if (oMenuItem == null)
                return;

            // The old entries are cleared first, so repeated updates do not pile up duplicates.
            oMenuItem.GetImpl().Clear();
            List<String> itemList = new List<string>();
            HwordAppModule.HwordUIHelper helper = oFrame.FrameProxy.GetUIHelper();
            // The helper fills the supplied list. Entries are then added in the order it returns
            // them.
            helper.GetUndoRedoItem(true, itemList);

            foreach (String itemName in itemList)
                oMenuItem.AddItem(itemName);
        }
    }
}
