using Talretec.Controls;
using Hsl.App.Actor;
using HslAppModule;
using TalretecParameterSetModule;

namespace Hsl.Actor.Edit
{
    /// <summary>
    /// Declares no overrides; all behavior comes from HslActor.
    /// </summary>
    internal class PasteActor : HslActor
    {
    }
}
