/*
 * Declares an updater that adds no members and keeps HslUpdater's behavior.
 */
namespace Hsl.Updater.Shape
{
    class RemoveFilloverlayFileUpdater : HslUpdater
    {
    }
}
