/*
 * A colour-picker updater whose only code passes AllColor to the HslColorPickerUpdater
 * constructor.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Picture
{
    class BackgroundRemovalMarkBackgroundColorUpdater : HslColorPickerUpdater
    {
        public BackgroundRemovalMarkBackgroundColorUpdater()
            : base(AllColor)
        {
        }
    }
}
