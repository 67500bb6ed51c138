/*
 * Disables a Button while the active frame is in OLE server mode. Its enabled state is otherwise
 * untouched, and other widget types are skipped.
 */
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Tool
{
    internal class ShowLauncherUpdater : HwordUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            if (HwordFrameManager.Instance.ActiveFrame.IsOleServerMode())
            {
                button.IsEnabled = false;
            }
        }
    }
}
