/*
 * Drives the IDC_DicCtrlReference context-menu item from bit 32 of the shared enable and check
 * states.
 */
namespace Hword.Updater.DicSearch
{
    class DicCtrlReferenceUpdater : DicCtrlContextMenuUpdater
    {
        private const int STYLE_REFERENCE = 32;

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // This reads values that SelectDicUpdater stores when it opens the dictionary context
            // menu.
            contextMenu.EnableMenuItem("IDC_DicCtrlReference",
                    ((int)enableStyle & STYLE_REFERENCE) != 0 ? true : false);

            // The check mark requires the enable bit as well, so enable 0 with check 32 gives an
            // unchecked, disabled item.
            contextMenu.CheckMenuItem("IDC_DicCtrlReference",
                                      ((int)enableStyle & STYLE_REFERENCE) != 0 &&
                                      ((int)checkStyle & STYLE_REFERENCE) != 0 ?
                                      true : false);
        }
    }
}
