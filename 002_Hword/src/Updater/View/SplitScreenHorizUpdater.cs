/*
 * Checked only when the active frame view is split by row but not by column.
 */
using Talretec.Controls;

namespace Hword.Updater.View
{
    class SplitScreenHorizUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HwordFrameView frameView = HwordFrameManager.Instance.ActiveFrame.FrameView;

            return (!frameView.IsColumnSplitted && frameView.IsRowSplitted);
        }
    }
}
