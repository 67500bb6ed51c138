/*
 * Drives the IDC_Meaning context-menu item from bit 2 of the shared dictionary enable and check
 * masks.
 */
namespace Hword.Updater.DicSearch
{
    class MeaningUpdater : DicCtrlContextMenuUpdater
    {
        private const int STYLE_MEANING = 2;

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // This reads values that SelectDicUpdater stores when it opens the dictionary context
            // menu.
            contextMenu.EnableMenuItem("IDC_Meaning",
                    ((int)enableStyle & STYLE_MEANING) != 0 ? true : false);

            // The item is checked only when bit 2 is set in both masks. For example, enable 2 and
            // check 3 give enabled and checked.
            contextMenu.CheckMenuItem("IDC_Meaning",
                                      ((int)enableStyle & STYLE_MEANING) != 0 &&
                                      ((int)checkStyle & STYLE_MEANING) != 0 ?
                                      true : false);
        }
    }
}
