/*
 * Declares an HslCheckableUpdater subclass with no overrides, relying on inherited checked logic.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class TextRightToLeftUpdater : HslCheckableUpdater
    {
    }
}
