/*
 * Declares an HslNumberEditableUpdater subclass that overrides nothing.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.View
{
    class TextBoxMarginBottomUpdater : HslNumberEditableUpdater
    {
    }
}
