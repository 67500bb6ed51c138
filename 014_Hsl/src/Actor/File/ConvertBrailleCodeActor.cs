/*
 * Declares an actor that adds nothing and behaves exactly like HslActor.
 */
using TalretecParameterSetModule;


namespace Hsl.Actor.File
{
	class ConvertBrailleCodeActor : HslActor
	{
	}
}
