/*
 * A colour-picker updater whose only code hands AllColor to the HslColorPickerUpdater constructor.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Picture
{
    class BackgroundRemovalMarkForegroundColorUpdater : HslColorPickerUpdater
    {
        public BackgroundRemovalMarkForegroundColorUpdater()
            : base(AllColor)
        {
        }
    }
}
