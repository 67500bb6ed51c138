/*
 * Sets the search word combo to its first entry on every update, replacing whatever was selected
 * before. Widgets that are not a Combo are ignored.
 */
using Talretec.Controls.Widgets;
using Hsl.Updater.DicSearch;

namespace Hsl.Updater.DicSearch
{
    //====================================================================
    // IDC_SearchWordComboBox
    internal class SearchWordUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Combo))
            {
                return;
            }

            Combo searchWordComboBox = widget as Combo;
            if (searchWordComboBox == null)
            {
                return;
            }

            searchWordComboBox.SelectedIndex = 0;
        }

    }//class
}
