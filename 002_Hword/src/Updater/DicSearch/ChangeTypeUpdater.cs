/*
 * Drives the IDC_ChangeType context-menu item from bit 1 of the shared dictionary enable and check
 * states.
 */
namespace Hword.Updater.DicSearch
{
    class ChangeTypeUpdater : DicCtrlContextMenuUpdater
    {
        private const int STYLE_TYPE = 1;

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // The shared fields are filled by SelectDicUpdater just before the menu opens.
            contextMenu.EnableMenuItem("IDC_ChangeType",
                    ((int)enableStyle & STYLE_TYPE) != 0 ? true : false);

            // The item is checked only if it is also enabled. For example, enable 3 and check 2
            // give enabled but unchecked, because 2 & 1 is 0.
            contextMenu.CheckMenuItem("IDC_ChangeType",
                                      ((int)enableStyle & STYLE_TYPE) != 0 &&
                                      ((int)checkStyle & STYLE_TYPE) != 0 ?
                                      true : false);
        }
    }
}
