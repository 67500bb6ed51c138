/*
 * Adds no members and inherits ApplyColorSetAgreePageActor's behavior unchanged.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Actor.DesignMG {
    class ApplyColorSetSelectLayoutActor : ApplyColorSetAgreePageActor {
    }
}
