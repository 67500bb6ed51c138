/*
 * Shows text outer-shadow transparency from the outer-shadow parameter set requested with the
 * predefined outer shadow type and argument 1.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextShadowTransparencyUpdater : TextEffectBaseUpdater
    {
        public TextShadowTransparencyUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_QUICKSTYLE_OUTERSHADOW_TRANSPARENCY;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextOuterShadowEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_SHADOW_OUTER_PREDEFINITE, 1);
            return result;
        }

        /// <summary>
        /// Transparency is read as an unsigned integer and widened to double; a missing item gives
        /// 0, matching the disabled state.
        /// </summary>
        protected override double GetValue(ref TalretecParameterSet set)
        {
            double result = 0;
            if (set.ItemExist(SetId))
            {
                result = set.GetUInt(SetId);
            }

            return result;
        }
    }
}
