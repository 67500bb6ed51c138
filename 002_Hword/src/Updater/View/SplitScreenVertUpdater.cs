/*
 * Checked only when the active frame view is split by column but not by row.
 */
using Talretec.Controls;

namespace Hword.Updater.View
{
    class SplitScreenVertUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HwordFrameView frameView = HwordFrameManager.Instance.ActiveFrame.FrameView;

            return (frameView.IsColumnSplitted && !frameView.IsRowSplitted);
        }
    }
}
