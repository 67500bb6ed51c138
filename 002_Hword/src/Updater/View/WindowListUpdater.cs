/*
 * Rebuilds the window list from scratch on each update. It clears the list, adds the active
 * frame's tab first marked as selected, then adds every other frame in manager order.
 */
using Talretec.Controls.Widgets;
using Hword;

namespace Hword.Updater.View
{
    class WindowListUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            WindowList winList = widget as WindowList;

            if (winList == null)
                return;

            winList.Clear();
            AddTab(HwordFrameManager.Instance.ActiveFrame.FrameView, winList, true);

            // The count comes from HwordApp.FrameManager, while frames are read from
            // HwordFrameManager.Instance. Null entries and the active frame are skipped, so the
            // active tab is not listed twice.
            int nCount = HwordApp.FrameManager.GetCount();

            HwordFrame frame = null;
            for (int i = 0; i < nCount; ++i)
            {
                frame = HwordFrameManager.Instance.GetAt(i);
                if (frame == null)
                    continue;

                if (frame == HwordFrameManager.Instance.ActiveFrame)
                    continue;

                AddTab(frame.FrameView, winList);
            }
        }
        protected override void ForcedUpdate(Widget widge)
        {
            OnUpdate(widge, 0);
        }
        public void AddTab(Hword.HwordFrameView tab, Talretec.Controls.Widgets.WindowList windowList, bool isSelected = false)
        {
            // Frame views without a document proxy are left out of the list.
            if (tab.DocProxy != null)
            {
                windowList.SetWindowList(tab.DocProxy.GetFilePath(), tab.DocProxy.GetTitle(), isSelected, false, true);
            }
        }
    }
}
