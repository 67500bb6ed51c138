/*
 * Shows text fill transparency in a slider or spin box, reading the transparency item from the
 * text fill colour parameter set.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextFillColorTransparencyUpdater : TextEffectBaseUpdater
    {
        public TextFillColorTransparencyUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_SHAPEFILL_TRANSPARENCY;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            return uiHelper.GetParameterSet(AppModule.ParameterType.TextFillColor, -1, -1);
        }

        /// <summary>
        /// Overrides the float read because this item is read as an unsigned integer; a missing
        /// item gives 0.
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
