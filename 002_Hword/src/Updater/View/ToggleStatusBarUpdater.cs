/*
 * Check state follows the active frame's VisibleStatusBar flag, which is read again on every
 * query.
 */
using Talretec.Controls;
using Talretec.Controls.Views;

namespace Hword.Updater.View
{
    internal class ToggleStatusBarUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return Hword.HwordFrameManager.Instance.ActiveFrame.VisibleStatusBar;
        }
    }
}
