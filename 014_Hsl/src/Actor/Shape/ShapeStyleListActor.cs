/*
 * Reuses HslSelectEditableActor unchanged, setting only its ParameterType to
 * HSL_PARAMETERTYPE_SHAPESTYLE.
 */
using HslAppModule;

namespace Hsl.Actor.Shape
{
    class ShapeStyleListActor : HslSelectEditableActor
    {
        public ShapeStyleListActor() : base()
        {
            ParameterType = ParameterType.HSL_PARAMETERTYPE_SHAPESTYLE;
        }
    }
}
