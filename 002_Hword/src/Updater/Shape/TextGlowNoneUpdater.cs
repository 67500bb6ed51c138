/*
 * Text 'no glow' control that uses the shared none-effect updater unchanged.
 */
namespace Hword.Updater.Shape
{
    class TextGlowNoneUpdater : ShapeEffectNoneUpdater
    {
    }
}
