/*
 * Declares four HslActor subclasses with no overrides, differing only by type name.
 */
using TalretecParameterSetModule;
using HslAppModule;
using Hsl.Define;

namespace Hsl.Actor.Shape
{
    class LockShapeObjectActor : HslActor
    {
        
    }

    class UnLockShapeObjectActor : HslActor
    {
       
    }

    class LockShapeObjectAllActor : HslActor
    {

    }

    class UnLockShapeObjectAllActor : HslActor
    {

    }
}
