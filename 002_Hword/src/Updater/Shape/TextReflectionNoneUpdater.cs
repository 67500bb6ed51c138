/*
 * Text 'no reflection' control that uses the shared none-effect updater unchanged.
 */
namespace Hword.Updater.Shape
{
    class TextReflectionNoneUpdater: ShapeEffectNoneUpdater
    {
    }
}
