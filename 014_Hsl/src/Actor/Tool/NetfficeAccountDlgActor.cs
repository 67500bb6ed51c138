/*
 * Declares an actor with only an empty constructor; its behaviour is whatever HslActor provides.
 */
using Hsl.Dlg;

namespace Hsl.Actor.Tool
{
    class NetfficeAccountDlgActor : HslActor
    {
        public NetfficeAccountDlgActor()
        {
        }
    }
}
