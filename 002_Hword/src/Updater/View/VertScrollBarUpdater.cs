/*
 * Checked state mirrors whether the active frame shows its vertical scroll bar.
 */
using Talretec.Controls;

namespace Hword.Updater.View
{
    class VertScrollBarUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return Hword.HwordFrameManager.Instance.ActiveFrame.VisibleVertScroll;
        }
    }
}
