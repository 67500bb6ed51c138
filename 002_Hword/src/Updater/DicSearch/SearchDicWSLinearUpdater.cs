/*
 * Enables a linear panel only once the search-result dictionary control has a dictionary list.
 * Widgets that are not Linear, and a missing control, leave the panel unchanged.
 */
using Talretec.Controls.Panels;
using System;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Widgets;
using Hword.Updater.Tool;
using Hword.Util;

namespace Hword.Updater.DicSearch
{
    class SearchDicWSLinearUpdater : DicDlgUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The "is" test already rules out other types, so the null check after the cast never
            // triggers on its own.
            if (!(widget is Linear))
                return;

            Linear oLinear = widget as Linear;
            if (oLinear == null)
                return;

            DicCtrl sResultDic = HwordApp.FrameManager.CurrentFrame.WorkspaceManager.Find
                ("IDC_DICCTRL_SearchResult", true) as DicCtrl;

            if (sResultDic == null)
                return;

            Boolean bIsSearched = true;
            // A null list, for example before any search has run, disables the panel. Any non-null
            // list, even an empty one, enables it.
            if (sResultDic.DicManager.GetDicList() == null)
                bIsSearched = false;

            oLinear.IsEnabled = bIsSearched;
        }
    }
}
