/*
 * Declares an updater with no members, inheriting all behavior from HslUpdater.
 */
namespace Hsl.Updater.Shape
{
    class SelectNextPlaceholderUpdater : HslUpdater
    {
    }
}
