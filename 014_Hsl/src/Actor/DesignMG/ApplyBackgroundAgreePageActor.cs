/*
 * An HslSelectEditableActor subclass that adds and overrides nothing.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
namespace Hsl.Actor.DesignMG {
    class ApplyBackgroundAgreePageActor : HslSelectEditableActor {
    }
}
