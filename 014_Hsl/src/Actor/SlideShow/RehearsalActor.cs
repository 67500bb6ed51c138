/*
 * Declares an actor adding no members, so all its behavior comes from HslActor.
 */
using TalretecParameterSetModule;
using Talretec.Controls.Widgets;
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;

namespace Hsl.Actor.SlideShow
{
    internal class RehearsalActor : HslActor
    {
    }
}
