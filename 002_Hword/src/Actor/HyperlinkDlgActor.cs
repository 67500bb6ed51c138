using Hword.Dlg;
using TalretecParameterSetModule;
using HwordAppModule;
using ActionID = Hword.GeneratedDefinitions.ActionID;

namespace Hword.Actor
{
    /// <summary>
    /// Adds no behavior to HwordDlgActor.
    /// </summary>
    class HyperlinkDlgActor : HwordDlgActor
    {
    }
}
