/*
 * Enables the dictionary copy menu item only while the search-result dictionary control has a
 * non-empty text selection.
 */
using Talretec.Controls.Views;
using Talretec.Office.Controls.Widgets;
using System.Windows.Documents;

namespace Hword.Updater.DicSearch
{
    class DicCtrlCopyUpdater : DicCtrlContextMenuUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // The control is looked up in the current frame's workspace by id. If it is missing,
            // the menu item is left unchanged.
            DicCtrl pDicCtrl = HwordApp.FrameManager.CurrentFrame.WorkspaceManager.Find
            ("IDC_DICCTRL_SearchResult", true) as DicCtrl;
            if (pDicCtrl == null)
                return;

            TextSelection pSelection = pDicCtrl.Selection;
            // An empty selection gives 0 and therefore false, so copy stays disabled.
            contextMenu.EnableMenuItem("IDC_DicCtrlCopy", (pSelection.IsEmpty ? 0 : 1) != 0);
        }
    }
}
