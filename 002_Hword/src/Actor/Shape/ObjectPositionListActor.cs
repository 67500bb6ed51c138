/*
 * Adds no members; all behaviour comes from HwordSelectEditableActor.
 */
namespace Hword.Actor.Shape
{
	class ObjectPositionListActor : HwordSelectEditableActor
	{
	}
}
