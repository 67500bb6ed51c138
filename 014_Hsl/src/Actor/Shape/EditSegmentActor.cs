/*
 * Declares segment and point editing actors that add nothing to HslActor. Each behaves exactly as
 * HslActor does, and they differ only by type name, so changing one of them needs an override in
 * its own class.
 */
using TalretecParameterSetModule;
using HslAppModule;

namespace Hsl.Actor.Shape
{
    class EditSegmentActor : HslActor
    {
    }

    class InsertPointActor : HslActor
    {
    }
    class RemovePointActor : HslActor
    {
    }
    class RemoveSegmentActor : HslActor
    {
    }
    class OpenPathSegmentActor : HslActor
    {
    }
    class ClosePathSegmentActor : HslActor
    {
    }

    class SoftPointActor : HslActor
    {
    }
    class LinePointActor : HslActor
    {
    }
    class EdgePointActor : HslActor
    {
    }

    class LineSegmentActor : HslActor
    {
    }
    class CurveSegmentActor : HslActor
    {
    }
    class EndSegmentEditActor : HslActor
    {
    }
    class ResetConnectionActor : HslActor
    {
    }
}
