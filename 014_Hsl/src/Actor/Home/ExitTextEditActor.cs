/*
 * Derives from HslActor without adding or overriding any member.
 */
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl.Actor.Home
{
    class ExitTextEditActor : HslActor
    {
    }
}
