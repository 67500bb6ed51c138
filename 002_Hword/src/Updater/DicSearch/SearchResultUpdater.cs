/*
 * Makes sure a dictionary result control never stays with a check state of 0. When it is 0, the
 * state is set to 255. Any non-zero state is left as it is.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.DicSearch
{
    class SearchResultUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Nulls and non-DicCtrl widgets are ignored.
            if (widget == null)
                return;

            // enable disable은 view에서 처리 
            DicCtrl pDicCtrl = widget as DicCtrl;
            if (pDicCtrl == null)
                return;

            if (pDicCtrl.DicManager.GetCheckState() == 0)
            {
                // check 상태를 all로 바꿔 줌.
                pDicCtrl.DicManager.SetCheckState(255);
            }
        }
    }
}
