/*
 * Checked state follows the active frame's VisibleVertRuler flag.
 */
using Talretec.Controls;

namespace Hword.Updater.View
{
    class VertRulerUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return Hword.HwordFrameManager.Instance.ActiveFrame.VisibleVertRuler;
        }
    }
}
