/*
 * Binds the highlight colour picker to the TEXT_BKCOLOR parameter type through its base class.
 */
using Talretec.Controls.Widgets;
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class TextHighlightListUpdater : HslColorPickerUpdater
    {
        public TextHighlightListUpdater()
            : base(HslAppModule.ParameterType.TEXT_BKCOLOR)
        {
        }
    }
}
