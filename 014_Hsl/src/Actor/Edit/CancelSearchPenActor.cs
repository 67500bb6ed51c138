using Talretec.Controls;
using Hsl.App.Actor;
using Hsl.App;

namespace Hsl.Actor.Edit
{
    /// <summary>
    /// Declares no overrides; all behavior comes from HslActor.
    /// </summary>
    internal class CancelSearchPenActor : HslActor
    {
    }
}
