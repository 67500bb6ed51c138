/*
 * Fills the dictionary-list combo from the search-result control the first time an update finds
 * the combo empty. At the same point it hooks that control's context-menu event. When the event
 * fires, the handler loads the dictionary context menu and copies the control's enable and check
 * states into the shared static fields. It then opens the menu, and the individual menu-item
 * updaters read those fields.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Widgets;
using Hword.Util;
using TalretecOfficeModule;
using System;

namespace Hword.Updater.DicSearch
{
    class SelectDicUpdater : DicCtrlContextMenuUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo pCombo = widget as Combo;
            if (pCombo == null)
                return;

            // Both initialization and event subscription run only on updates that find the combo
            // with no items.
            if (pCombo.Count == 0)
            {
                DicCtrl pDicCtrl = HwordApp.FrameManager.CurrentFrame.WorkspaceManager.Find
                ("IDC_DICCTRL_SearchResult", true) as DicCtrl;
                if (pDicCtrl == null)
                    return;
                pDicCtrl.InitDicListCombo(pCombo);

                //context menu
                pDicCtrl.ExecuteContextMenu += new EventHandler(dicCtrl_ExecuteContextMenu);
            }
        }

        /// <summary>
        /// Runs each time the dictionary control asks for its context menu.
        /// </summary>
        void dicCtrl_ExecuteContextMenu(object sender, EventArgs e)
        {
            DicCtrl pDicCtrl = sender as DicCtrl;
            if (pDicCtrl == null)
                return;

            // The same sender object serves as both owner and placement target when the menu
            // opens.
            Widget pOwner = sender as Widget;
            if (pOwner == null)
                return;

            contextMenu = HwordApp.ContextMenuManager.Load("IDC_DicCtrlMenu", false) as Talretec.Controls.Views.ContextMenu;
            if (contextMenu == null)
                return;

            // The states must be stored before Open. The menu item updaters read these static
            // fields instead of querying the control themselves.
            enableStyle = (Talretec.Office.Controls.Native.DicCtrlViewStyle)pDicCtrl.DicManager.GetEnableState();
            checkStyle = (Talretec.Office.Controls.Native.DicCtrlViewStyle)pDicCtrl.DicManager.GetCheckState();

            HwordApp.ContextMenuManager.Open(contextMenu, pOwner, pOwner);
        }
    }
}
