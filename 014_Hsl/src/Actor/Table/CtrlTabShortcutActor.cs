/*
 * An empty actor class whose behavior is inherited from HslActor.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Actor.Table
{
    class CtrlTabShortcutActor : Hsl.Actor.HslActor
    {
    }
}
