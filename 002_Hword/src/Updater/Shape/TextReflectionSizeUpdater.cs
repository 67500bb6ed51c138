/*
 * Shows text reflection size as a float, taken from the reflection-effect parameter set requested
 * with the predefined reflection type and argument 2.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextReflectionSizeUpdater : TextEffectBaseUpdater
    {
        public TextReflectionSizeUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_QUICKSTYLE_REFLECTION_SIZE;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {           
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextReflectionEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_REFLECTION_PREDEFINITE, 2);

            return result;
        }
    }
}
