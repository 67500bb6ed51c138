/*
 * Declares an actor with no members, inheriting everything from HslActor.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using HslAppModule;


namespace Hsl.Actor.SlideShow
{
    internal class RehearsalPauseActor : HslActor
    {
    }
}
