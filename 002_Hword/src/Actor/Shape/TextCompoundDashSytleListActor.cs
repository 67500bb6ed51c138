/*
 * Adds no members; all behaviour comes from HwordSelectEditableActor.
 */
using Talretec.Foundation.Interface;
using Hword.Util;
using HwordDefine.Default;


namespace Hword.Actor.Shape
{
	class TextCompoundDashSytleListActor : HwordSelectEditableActor
	{
		
	}
}
