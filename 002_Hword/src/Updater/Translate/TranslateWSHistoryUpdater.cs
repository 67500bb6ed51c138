/*
 * Enables the history widget only while a frame is active and its translate manager reports a
 * previous history entry.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation;

namespace Hword.Updater.Translate
{
    class TranslateWSHistoryUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return false;

            return frame.FrameProxy.GetTranslateManager().IsPreviousHistory();
        }
    }
}
