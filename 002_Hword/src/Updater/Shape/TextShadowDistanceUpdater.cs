/*
 * Shows the text outer-shadow distance as a float, taken from the outer-shadow parameter set
 * requested with the predefined outer shadow type and argument 5.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextShadowDistanceUpdater : TextEffectBaseUpdater
    {
        public TextShadowDistanceUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_QUICKSTYLE_OUTERSHADOW_DISTANCEOFWIDTH;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextOuterShadowEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_SHADOW_OUTER_PREDEFINITE, 5);
            return result;
        }
    }
}
