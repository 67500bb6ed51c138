/*
 * Declares an HslUpdater subclass with no members, so inherited behavior applies unchanged.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.Format
{
    class ApplyBackgroundAllLayoutUpdater : HslUpdater
    {
    }
}
