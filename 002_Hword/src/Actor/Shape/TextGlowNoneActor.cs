/*
 * Adds no members; all behaviour comes from HwordActionFrameActor.
 */
namespace Hword.Actor.Shape
{
    class TextGlowNoneActor : HwordActionFrameActor
    {
    }
}
