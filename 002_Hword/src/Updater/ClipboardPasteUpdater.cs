/*
 * Enables the paste button only when ClipboardManagerProxy reports a positive item count. Widgets
 * that are not a Button return before the count is read.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;

namespace Hword.Updater
{
    class ClipboardPasteUpdater : IUpdater
    {
        public void Update(Widget widget, int flag)
        {
            if (widget is Button == false)
                return;

            ClipboardManagerProxy instance = ClipboardManagerProxy.GetInstance();
            int nCount = instance.GetItemCount();
            if (nCount > 0)
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }
}
