/*
 * Shows the text glow size, read as a float from the glow-effect parameter set requested with the
 * predefined glow effect type and argument 1.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextGlowSizeUpdater : TextEffectBaseUpdater
    {
        public TextGlowSizeUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_GLOW_SIZE;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextGlowEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_GLOW_PREDEFINITE, 1);
            return result;
        }
    }
}
