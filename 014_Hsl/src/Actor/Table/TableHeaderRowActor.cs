/*
 * Adds nothing to HslActor; all behavior comes from the base.
 */
using Talretec.Foundation.Interface;
using Hsl.Define;

namespace Hsl.Actor.Table
{
    class TableHeaderRowActor : Hsl.Actor.HslActor
    {
    }
}
