/*
 * Enables the button only while the clipboard manager holds at least one item, reading the count
 * again from the ClipboardManagerProxy instance on each update.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation;

using HwordAppModule;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;

namespace Hword.Updater
{
    class ClipboardDeleteAllUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // A widget that is not a Button is left unchanged, so only buttons are toggled.
            Button button = widget as Button;
            if (button == null)
                return;

            ClipboardManagerProxy instance = ClipboardManagerProxy.GetInstance();
            int nCount = instance.GetItemCount();

            if (nCount > 0)
            {
                button.IsEnabled = true;
            }
            else
            {
                button.IsEnabled = false;
            }
        }
    }
}
