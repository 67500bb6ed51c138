/*
 * Shows the current frame's transition delay in seconds in a spin. When the frame reports -1, the
 * spin is marked don't-care instead.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Transition
{
	internal class TransitionAfterTimeSpinUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
            if (!(widget is Spin spin))
				return;

            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
                return;

            int time = frame.GetTransitionDelayedTime();
            if (time == -1)
            {
                spin.IsDontCare = true;
                return;
            }

            // The stored time is divided by 1000, so 1500 shows as 1.5; IsDontCare is cleared so
            // the value is displayed.
            double value = time / 1000f;
            spin.IsDontCare = false;
            spin.Value = value;
		}
		/// <summary>
		/// Returns true in all cases; how that flag is used is up to the base class.
		/// </summary>
		protected override bool IsDisableUpdate()
		{
            return true;
		}
	}
}
