/*
 * Declares an empty subclass, so all behaviour comes from InsertVideoDlgActor.
 */
using Hsl.Define;

namespace Hsl.Actor.Insert
{
    class ModifyAudioPathDlgActor : InsertVideoDlgActor
    {
    }
}
