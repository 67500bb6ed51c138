/*
 * An empty dialog actor whose behaviour all comes from HwordDlgActor.
 */
using Hword.Dlg;
using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Actor
{
    class HyperlinkDlgActor : HwordDlgActor
    {
    }
}
