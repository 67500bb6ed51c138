/*
 * Reports the current frame's transition mouse-click flag as this control's checked state, or
 * false when no frame is current; IsDisableUpdate returns true.
 */
using Talretec.Controls.Widgets;
using HslAppModule;

namespace Hsl.Updater.Transition
{
    class TransitionByClickUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.GetTransitionIsMouseClick();
        }

        protected override bool IsDisableUpdate()
        {
            return true;
        }
    }
}
