using System.Windows;
using Talretec.Controls;
using HslAppModule;
using TalretecParameterSetModule;
using Hsl.App.Actor;

namespace Hsl.Actor.Edit
{
    /// <summary>
    /// Declares no overrides; all behavior comes from HslActor.
    /// </summary>
    internal class FitZoomActor : HslActor
    {

    }
}
