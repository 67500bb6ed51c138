/*
 * Declares an updater with no overrides, relying entirely on HslUpdater.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.View
{
    class DecreaseMarginAllUpdater : HslUpdater
    {
    }
}
