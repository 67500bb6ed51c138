/*
 * Enables a Button widget only while the clipboard manager reports one or more items. The class
 * implements IUpdater directly, so Update is the entry point, and it skips non-Button widgets.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;

namespace Hword.Updater
{
    class ClipboardListUpdater : IUpdater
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
