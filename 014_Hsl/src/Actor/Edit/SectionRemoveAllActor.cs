using Talretec.Controls;
using Hsl.App.Actor;

namespace Hsl.Actor.Edit
{
    /// <summary>
    /// Declares no overrides; all behavior comes from HslActor.
    /// </summary>
    internal class SectionRemoveAllActor : HslActor
    {
    }
}
