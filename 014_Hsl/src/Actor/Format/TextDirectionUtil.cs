/*
 * Maps the six text direction action ids to their TextVerticalType values, e.g. 33095 to
 * TextVerticalType_Vert270. Any other id, including 0, yields -1 cast to the enum, which the text
 * direction actors write unchanged into item 16391.
 */
using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Format
{
    public static class TextDirectionUtil
    {
        public static HslDef.TextVerticalType GetDirectionType(int actionId)
        {
            switch (actionId)
            {
                case 33092:
                    return HslDef.TextVerticalType.TextVerticalType_Horiz;
                case 33093:
                    return HslDef.TextVerticalType.TextVerticalType_EaVert;
                case 33094:
                    return HslDef.TextVerticalType.TextVerticalType_Vert;
                case 33095:
                    return HslDef.TextVerticalType.TextVerticalType_Vert270;
                case 33096:
                    return HslDef.TextVerticalType.TextVerticalType_WordArtVert;
                case 33104:
                    return HslDef.TextVerticalType.TextVerticalType_WordArtVertRtl;
                default:
                    return (HslDef.TextVerticalType)(-1);
            }
        }
    }
}
