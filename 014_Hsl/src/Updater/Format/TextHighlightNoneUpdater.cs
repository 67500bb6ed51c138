/*
 * Declares an HslCheckableUpdater subclass that overrides nothing, so the inherited checked logic
 * applies.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class TextHighlightNoneUpdater : HslCheckableUpdater
    {
    }
}
