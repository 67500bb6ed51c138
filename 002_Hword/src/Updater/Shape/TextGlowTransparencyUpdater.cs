/*
 * Shows text glow transparency from the glow-effect parameter set requested with the predefined
 * glow effect type and argument 0.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextGlowTransparencyUpdater : TextEffectBaseUpdater
    {
        public TextGlowTransparencyUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_GLOW_TRANSPARENT;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextGlowEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_GLOW_PREDEFINITE, 0);
            return result;
        }

        /// <summary>
        /// The item is read as a signed integer rather than the base's float, and a missing item
        /// yields 0.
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
