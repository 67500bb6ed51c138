/*
 * Checked only when the active frame view is split both by column and by row.
 */
using Talretec.Controls;

namespace Hword.Updater.View
{
    class SplitScreenAllUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HwordFrameView frameView = HwordFrameManager.Instance.ActiveFrame.FrameView;

            return (frameView.IsColumnSplitted && frameView.IsRowSplitted);
        }
    }
}
