/*
 * Adds no members and inherits ApplyColorSetAgreePageActor's behavior unchanged.
 */
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using HslAppModule;
using Talretec.Controls.Views;
namespace Hsl.Actor.DesignMG {
    class ApplyColorSetNoteActor : ApplyColorSetAgreePageActor {
    }
}
