/*
 * When the dictionary result control is updated, a check state equal to DicCtrlViewStyle.None is
 * replaced with 255. Any other check state is left as it is. The context menu's check marks are
 * derived from this state.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Controls.Native;
using Talretec.Office.Controls.Widgets;
using Hsl.Updater.DicSearch;

namespace Hsl.Updater.DicSearch
{
    //====================================================================
    // IDC_DICCTRL_SearchResult
    internal class SearchResultUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            if (!(widget is DicCtrl))
            {
                return;
            }

            DicCtrl dicCtrl = widget as DicCtrl;
            if (dicCtrl == null)
            {
                return;
            }

            if (dicCtrl.DicManager.GetCheckState() == (int)DicCtrlViewStyle.None)
            {
                dicCtrl.DicManager.SetCheckState(255);
            }
        }
        //----------------------------------------------------------
    }//class
}
