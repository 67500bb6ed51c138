/*
 * Drives the IDC_Idiom context-menu item from bit 4 of the shared dictionary enable and check
 * masks.
 */
namespace Hword.Updater.DicSearch
{
    class DicIdiomUpdater : DicCtrlContextMenuUpdater
    {
        private const int STYLE_IDIOM = 4;

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // This reads values that SelectDicUpdater stores when it opens the dictionary context
            // menu.
            contextMenu.EnableMenuItem("IDC_Idiom",
                    ((int)enableStyle & STYLE_IDIOM) != 0 ? true : false);

            // The item is checked only when bit 4 is set in both masks. For example, enable 4 and
            // check 0 give enabled and unchecked.
            contextMenu.CheckMenuItem("IDC_Idiom",
                                      ((int)enableStyle & STYLE_IDIOM) != 0 &&
                                      ((int)checkStyle & STYLE_IDIOM) != 0 ?
                                      true : false);
        }
    }
}
