/*
 * An actor with no members; HslActor supplies everything it does.
 */
using Talretec.Foundation.Interface;

namespace Hsl.Actor.SlideShow
{
    class BreakWhiteScreenActor : Hsl.Actor.HslActor
    {
    }
}
