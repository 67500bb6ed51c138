/*
 * Disables the button while the active frame runs in OLE server mode. Widgets that are not buttons
 * are skipped, and outside that mode the enabled state is not changed here.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordAppModule;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    class DocPasswordDlgUpdater : HwordUpdater
    {
        #region Event Handler

        protected override void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button == null) return;
            if (HwordFrameManager.Instance.ActiveFrame.IsOleServerMode())
				button.IsEnabled = false;
        }

        #endregion
    }
}
