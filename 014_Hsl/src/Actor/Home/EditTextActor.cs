/*
 * Derives from HslActor without adding or overriding any member.
 */
using Hsl.Define;
using TalretecParameterSetModule;
namespace Hsl.Actor.Home {
    class EditTextActor : HslActor {
        
    }
}
