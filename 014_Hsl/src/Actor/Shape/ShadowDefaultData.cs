/*
 * Builds a default shadow parameter set the first time it is requested and caches it in a static
 * field. The set uses style 1, a black fill, 0.5 transparency, and 6 pt blur and offset distance.
 * Every caller gets a fresh clone of it.
 */
using Hsl.Dlg;
using Hsl.Define;
using Talretec.Controls;
using Talretec.Office;
using HslAppModule;
using Talretec.Office.Util;
using Talretec.Controls.Widgets;
using System.Windows.Media;
using TalretecParameterSetModule;

namespace Hsl.Actor.Shape
{
    class ShadowDefaultData
    {
        static TalretecParameterSet defaultShadowSet;
        public static TalretecParameterSet GetSet()
        {
            // The default set is filled only while the cached field is still null, so later calls
            // go straight to the clone.
            if (null == defaultShadowSet)
            {
                defaultShadowSet = new TalretecParameterSet((int)TalretecParameterSetIntType.HST_SHADOW);
                defaultShadowSet.SetUInt((uint)HslDef.ShadowId.HSL_PARAM_FO_SHADOW_MO_SHADOW_STYLE, (uint)TalretecParameterSetType.HST_UINT, (int)HslDef.ShadowConstStyle.HSL_SHADOW_CONST_STYLE_1);

                // The temporary color set is disposed once it has been stored in the shadow set.
                // It is not referenced after that.
                TalretecParameterSet mainColor = ParameterSetUtil.ToColorParameterSet(new ColorInfo(Color.FromRgb(0, 0, 0)));
                defaultShadowSet.SetItemSet((uint)HslDef.ShadowId.HSL_PARAM_FO_SHADOW_MO_SHADOW_FILL_COLOR, mainColor);
                mainColor.Dispose();
                mainColor = null;

                defaultShadowSet.SetUInt((uint)HslDef.ShadowId.HSL_PARAM_FO_SHADOW_MO_SHADOW_ALING, (uint)TalretecParameterSetType.HST_UINT, 4);
                defaultShadowSet.SetFloat((uint)HslDef.ShadowId.HSL_PARAM_FO_SHADOW_MO_SHADOW_TRANSPARENCY, (uint)TalretecParameterSetType.HST_FLOAT, 0.5f);
                // Sizes are given in points and converted to logical units with EMU_PER_INCH
                // before they are stored. The offset distance below uses the same 6 pt conversion.
                defaultShadowSet.SetFloat((uint)HslDef.ShadowId.HSL_PARAM_FO_SHADOW_MO_SHADOW_BLUR_SIZE, (uint)TalretecParameterSetType.HST_FLOAT, (float)UnitConverter.PtToLogical(6, OfficeDef.EMU_PER_INCH));
                defaultShadowSet.SetFloat((uint)HslDef.ShadowId.HSL_PARAM_FO_SHADOW_MO_SHADOW_OFFSET, (uint)TalretecParameterSetType.HST_FLOAT, 90.0f);
                defaultShadowSet.SetFloat((uint)HslDef.ShadowId.HSL_PARAM_FO_SHADOW_MO_SHADOW_OFFSET_DISTANCE, (uint)TalretecParameterSetType.HST_FLOAT, (float)UnitConverter.PtToLogical(6, OfficeDef.EMU_PER_INCH));
            }

            // Each call creates a new set and fills it with Clone from the cache, so the cached
            // instance itself is never returned to callers.
            TalretecParameterSet returnSet = new TalretecParameterSet((int)TalretecParameterSetIntType.HST_SHADOW);
            defaultShadowSet.Clone(returnSet);


            return returnSet;
        }
    }
}
