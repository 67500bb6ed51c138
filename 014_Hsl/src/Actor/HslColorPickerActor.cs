/*
 * Colour-button actor that reads its colour from a ColorPicker sender's CurrentColor. Its fallback
 * command name is empty, so a missing picker or colour makes the run return false.
 */
using Talretec.Controls.Widgets;
using static Hsl.Define.HslDef;

namespace Hsl.Actor
{
    abstract class HslColorPickerActor : HslColorButtonActor
    {
        public HslColorPickerActor(HslFrameProperty globalColorKey) : base(globalColorKey, "") { }

        protected override ColorInfo OnGetColorInfo(object sender)
        {
            ColorPicker colorPicker = sender as ColorPicker;
            if (colorPicker == null || colorPicker.CurrentColor == null)
                return null;

            return colorPicker.CurrentColor;
        }
    }
}
