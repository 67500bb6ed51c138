/*
 * Resets the combo to its first item on every update, so a previous choice is not kept.
 */
using Talretec.Controls.Widgets;
using Hword.Util;

namespace Hword.Updater.DicSearch
{
    class SearchWordUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo pCombo = widget as Combo;
            if (pCombo == null)
                return;

            pCombo.SelectedIndex = 0;
        }
    }
}
