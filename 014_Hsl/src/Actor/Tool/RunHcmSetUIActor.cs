
/*
 * Declares an actor with no members; all behavior comes from HslActor.
 */
namespace Hsl.Actor.Tool
{
	class RunHcmSetUIActor : HslActor
	{
    }
}
