/*
 * Declares an actor with no members; HslActor supplies all behavior.
 */
using static Hsl.Define.HslDef;using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class EqualCellHeightActor : Hsl.Actor.HslActor
    {
    }
}
