/*
 * Text 'no shadow' control that uses the shared none-effect updater unchanged.
 */
namespace Hword.Updater.Shape
{
    class TextShadowNoneUpdater : ShapeEffectNoneUpdater
    {
    }
}
