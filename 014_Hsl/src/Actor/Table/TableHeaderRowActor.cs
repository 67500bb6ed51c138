using Hsl.Define.HslDef;
using Talretec.Foundation.Interface;
using Talretec.Resource;
using Hsl.Define;

namespace Hsl.Actor.Table
{
    /// <summary>
    /// Adds no members; all behavior comes from HslActor.
    /// </summary>
    class TableHeaderRowActor : Hsl.Actor.HslActor
    {
    }
}
