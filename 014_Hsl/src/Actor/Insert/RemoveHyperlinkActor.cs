/*
 * Declares an empty subclass, so all behaviour comes from HslActor.
 */
namespace Hsl.Actor.Insert
{
    class RemoveHyperlinkActor : HslActor
    {
    }
}
