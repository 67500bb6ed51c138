/*
 * Checked state follows the active frame's VisibleHorzRuler flag.
 */
using Talretec.Controls;

namespace Hword.Updater.View
{
    class HorizRulerUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return Hword.HwordFrameManager.Instance.ActiveFrame.VisibleHorzRuler;
        }
    }
}
