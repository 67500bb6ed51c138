/*
 * Drives the IDC_ExamSentence context-menu item from bit 8 of the shared dictionary enable and
 * check states.
 */
namespace Hword.Updater.DicSearch
{
    class ExamSentenceUpdater : DicCtrlContextMenuUpdater
    {
        private const int STYLE_EXAMSENTENCE = 8;

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // This reads values that SelectDicUpdater stores when it opens the dictionary context
            // menu.
            contextMenu.EnableMenuItem("IDC_ExamSentence",
                    ((int)enableStyle & STYLE_EXAMSENTENCE) != 0 ? true : false);

            // The item is checked only when bit 8 is set in both masks. For example, enable 12 and
            // check 8 give enabled and checked.
            contextMenu.CheckMenuItem("IDC_ExamSentence",
                                      ((int)enableStyle & STYLE_EXAMSENTENCE) != 0 &&
                                      ((int)checkStyle & STYLE_EXAMSENTENCE) != 0 ?
                                      true : false);
        }
    }
}
