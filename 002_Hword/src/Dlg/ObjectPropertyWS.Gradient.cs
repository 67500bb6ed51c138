using System;
using Talretec.Controls.Widgets;

namespace Hword.Dlg
{
    partial class ObjectPropertyWS
    {
        public partial class GradientControlSet
        {
            /// <summary>
            /// The position spin (0-100 %) moves the selected gradient stop.
            /// </summary>
            public void gradientPositionSpin_Commanding(object sender, EventArgs e)
            {
                int gradStopIndex = gradientStopsCombo.SelectedIndex;
                GradientStopData[] stops = gradationSlider.GetGradientStops();
                GradientStopData gsd = stops[gradStopIndex];
                gsd.Offset = gradientPositionSpin.Value / 100.0;
                stops[gradStopIndex] = gsd;

                HwordApp.ActorManager.Run(gradationSlider, null);
            }

            /// <summary>
            /// The transparency spin follows the slider: it sets the slider and runs its change.
            /// </summary>
            public void gradientTransparancySpin_Commanding(object sender, EventArgs e)
            {
                gradientTransparancySlider.Value = gradientTransparancySpin.Value;
                gradientTransparancySlider_Commanding(sender, e);
            }
        }
    }
}
