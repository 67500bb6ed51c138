/*
 * Shows text reflection transparency as a float, taken from the reflection-effect parameter set
 * requested with the predefined reflection type and argument 1.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextReflectionTransparencyUpdater : TextEffectBaseUpdater
    {
        public TextReflectionTransparencyUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_QUICKSTYLE_REFLECT_TRANSPARENT;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextReflectionEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_REFLECTION_PREDEFINITE, 1);
            return result;
        }
    }
}
