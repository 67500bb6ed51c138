/*
 * Drives the IDC_Derivative context-menu item from bit 16 of the shared enable and check state
 * masks.
 */
namespace Hword.Updater.DicSearch
{
    class DerivativeUpdater : DicCtrlContextMenuUpdater
    {
        private const int STYLE_DERIVATIVE = 16;

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // This reads values that SelectDicUpdater stores when it opens the dictionary context
            // menu.
            contextMenu.EnableMenuItem("IDC_Derivative",
                    ((int)enableStyle & STYLE_DERIVATIVE) != 0 ? true : false);

            // A set check bit has no effect while the enable bit is clear, so a disabled item
            // never shows as checked.
            contextMenu.CheckMenuItem("IDC_Derivative", 
                                      ((int)enableStyle & STYLE_DERIVATIVE) != 0 &&
                                      ((int)checkStyle & STYLE_DERIVATIVE) != 0 ? 
                                      true : false);
        }
    }
}
