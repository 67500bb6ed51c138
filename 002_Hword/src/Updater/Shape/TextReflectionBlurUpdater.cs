/*
 * Shows text reflection blur as a float, taken from the reflection-effect parameter set requested
 * with the predefined reflection type and argument 3.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextReflectionBlurUpdater : TextEffectBaseUpdater
    {
        public TextReflectionBlurUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_QUICKSTYLE_REFLECT_BLUR;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextReflectionEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_REFLECTION_PREDEFINITE, 3);
            return result;
        }
    }
}
