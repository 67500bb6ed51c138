/*
 * Disables a Button while the active frame is in OLE server mode. Otherwise IsEnabled is not
 * changed, and non-Button widgets are ignored.
 */
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Tool
{
    internal class OfficeTalkWorkspaceUpdater : HwordFrameUpdater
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
