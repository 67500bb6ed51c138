/*
 * Adds no members; selection handling comes entirely from HslSelectEditableActor.
 */
using Talretec.Foundation.Interface;

namespace Hsl.Actor.Table
{
    class ApplyTableStyleActor : Hsl.Actor.HslSelectEditableActor
    {
    }
}
