/*
 * Checked only when the view has neither a column nor a row split. The four split updaters cover
 * the four flag combinations, so at most one is checked.
 */
using Talretec.Controls;

namespace Hword.Updater.View
{
    class SplitScreenNoneUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HwordFrameView frameView = HwordFrameManager.Instance.ActiveFrame.FrameView;

            return (!frameView.IsColumnSplitted && !frameView.IsRowSplitted);
        }
    }
}
