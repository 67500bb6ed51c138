/*
 * Declares two updaters, neither adding anything to inherited HslUpdater behavior.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.View
{
    class CreateThemeColorDlgUpdater : HslUpdater
    {
    }

    class OriginThemeColorUpdater : HslUpdater
    {
    }
}
