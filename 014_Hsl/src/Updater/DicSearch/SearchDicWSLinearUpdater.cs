/*
 * Enables the panel holding the dictionary search controls only when the search-result control
 * exists and its dictionary manager returns a dictionary list; a null list disables the panel. If
 * the result control cannot be found, the panel's enabled state is left as it was.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Widgets;
using Hsl.Updater.DicSearch;

namespace Hsl.Updater.DicSearch
{
    internal class SearchDicWSLinearUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Linear))
            {
                return;
            }

            Linear linear = widget as Linear;
            if (linear == null)
            {
                return;
            }

            DicCtrl dicCtrl = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_DICCTRL_SearchResult", true) as DicCtrl;
            if (dicCtrl == null)
            {
                return;
            }

            bool visible = true;

            var dicList = dicCtrl.DicManager.GetDicList();
            if (dicList == null)
            {
                visible = false;
            }
            linear.IsEnabled = visible;
        }
    }//class
}
