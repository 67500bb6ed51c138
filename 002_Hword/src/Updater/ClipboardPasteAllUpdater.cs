/*
 * Enables the paste-all button while the clipboard manager holds any items and disables it at a
 * count of zero. It is called through IUpdater.Update and ignores any widget that is not a Button.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;

namespace Hword.Updater
{
    class ClipboardPasteAllUpdater : IUpdater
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
