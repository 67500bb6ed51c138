/*
 * Shows the text outer-shadow blur as a float, taken from the outer-shadow parameter set requested
 * with the predefined outer shadow type and argument 2.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextShadowBlurUpdater : TextEffectBaseUpdater
    {
        public TextShadowBlurUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_QUICKSTYLE_OUTERSHADOW_BLUR;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextOuterShadowEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_SHADOW_OUTER_PREDEFINITE, 2);
            return result;
        }
    }
}
