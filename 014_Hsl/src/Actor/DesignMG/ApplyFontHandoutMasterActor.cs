/*
 * Adds no members and inherits ApplyFontAgreePageActor's behavior unchanged.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using HslAppModule;
using Hsl.Util;
namespace Hsl.Actor.DesignMG {
    class ApplyFontHandoutMasterActor : ApplyFontAgreePageActor {
    }
}
