/*
 * An actor with no members; every behavior is inherited from HslActor.
 */
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class TableGuidelineActor : Hsl.Actor.HslActor
    {
    }
}
