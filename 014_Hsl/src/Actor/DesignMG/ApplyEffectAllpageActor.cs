/*
 * Adds no members and inherits all of ApplyEffectAgreePageActor's behavior unchanged.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using HslAppModule;
using Talretec.Controls.Widgets;

namespace Hsl.Actor.DesignMG {
    class ApplyEffectAllpageActor : ApplyEffectAgreePageActor {
        
    }
}
