/*
 * Feeds the base header-color actor the ColorPicker's current color. A sender that is not a
 * picker, or a picker with no color, returns null, and the base OnRun then returns false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.Background
{
    // 배경 채우기 영역 색 목록 액터
    class BackgroundFillColorListActor : BackgroundFillZoneHeaderColorActor
    {
        protected override ColorInfo OnGetColorInfo(object sender)
        {
            var clrSender = sender as Talretec.Controls.Widgets.ColorPicker;
            if (clrSender == null || clrSender.CurrentColor == null)
                return null;

            return clrSender.CurrentColor;
        }
    }
}
