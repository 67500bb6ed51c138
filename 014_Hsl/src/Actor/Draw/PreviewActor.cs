/*
 * Declares PreviewActor, a subclass of HslActor that adds no members of its own.
 */
namespace Hsl.Actor.Draw
{
    internal class PreviewActor : HslActor
    {
    }
}
