/*
 * Shows text reflection distance as a float, taken from the reflection-effect parameter set
 * requested with the predefined reflection type and argument 4.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextReflectionDistanceUpdater : TextEffectBaseUpdater
    {
        public TextReflectionDistanceUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_QUICKSTYLE_REFLECT_DISTANCE;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextReflectionEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_REFLECTION_PREDEFINITE, 4);
            return result;
        }
    }
}
