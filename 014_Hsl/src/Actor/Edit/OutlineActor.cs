/*
 * Declares five HslActor subclasses, none of which add members or overrides.
 */
using Talretec.Controls;
using HslAppModule;

namespace Hsl.Actor.Edit
{
    internal class OutlineAllFoldActor : HslActor
    {
    }

    internal class OutlineAllExpendActor : HslActor
    {
    }

    internal class OutlineExpendActor : HslActor
    {
    }

    internal class OutlineFoldActor : HslActor
    {
    }

    internal class OutlineShowTextFormatActor : HslActor
    {
    }
}
