using Hsl.Define.HslDef;
using Talretec.Foundation.Interface;
using Talretec.Resource;

namespace Hsl.Actor.Table
{
	/// <summary>
	/// Adds no members; all behavior comes from HslActor.
	/// </summary>
	class TableAutoFillActor : Hsl.Actor.HslActor
    {
    }
}
