/*
 * Empty actor deriving from HslActor with no overrides.
 */
using Talretec.Controls;

namespace Hsl.Actor.Edit
{
    internal class SwitchHanyongActor : HslActor
    {
    }
}
