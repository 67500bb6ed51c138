/*
 * Adds no members and keeps HslNumberEditableUpdater's inherited behavior.
 */
namespace Hsl.Updater.Ink;

using Talretec.Foundation.Interface;

class InkShapeWidthUpdater : HslNumberEditableUpdater
{
}
