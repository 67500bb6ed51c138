/*
 * Checked state mirrors whether the active frame shows its horizontal scroll bar.
 */
using Talretec.Controls;

namespace Hword.Updater.View
{
    class HorizScrollBarUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return Hword.HwordFrameManager.Instance.ActiveFrame.VisibleHorzScroll;
        }
    }
}
