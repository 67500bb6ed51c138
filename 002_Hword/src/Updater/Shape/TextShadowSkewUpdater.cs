/*
 * Shows the text outer-shadow skew from the outer-shadow parameter set requested with the
 * predefined outer shadow type and argument 4.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextShadowSkewUpdater : TextEffectBaseUpdater
    {
        public TextShadowSkewUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_QUICKSTYLE_OUTERSHADOW_DEGREE;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextOuterShadowEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_SHADOW_OUTER_PREDEFINITE, 4);
            return result;
        }

        /// <summary>
        /// Skew is read as a signed integer rather than a float, and a missing item yields 0.
        /// </summary>
        protected override double GetValue(ref TalretecParameterSet set)
        {
            double result = 0;
            if (set.ItemExist(SetId))
            {
                result = set.GetInt(SetId);
            }

            return result;
        }
    }
}
