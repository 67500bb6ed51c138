/*
 * Shows the current frame's transition duration in a spin widget, converting the frame's
 * milliseconds to seconds. Nothing happens when the widget is not a Spin or no frame is current;
 * IsDisableUpdate returns true.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HslAppModule;

namespace Hsl.Updater.Transition
{
    class TransitionSpeedSpinUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Talretec.Controls.Widgets.Spin wid = widget as Talretec.Controls.Widgets.Spin;
            if (wid == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            int duration = frame.GetTransitionDuration(); // ms
            // A value of -1 sets the don't-care state and leaves Value as it was.
            if (duration == -1)
            {
                wid.IsDontCare = true;
                return;
            }

            // Example: 1500 ms becomes 1.5. The division is done in float and then widened to
            // double.
            double newDuration = (duration / 1000.0f);

            wid.IsDontCare = false;
            wid.Value = newDuration;
        }

        protected override bool IsDisableUpdate()
        {
            return true;
        }
    }
}
