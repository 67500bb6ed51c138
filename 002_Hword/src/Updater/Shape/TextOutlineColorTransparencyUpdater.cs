/*
 * Shows text outline transparency in a slider or spin box, taken from the text outline colour
 * parameter set.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextOutlineColorTransparencyUpdater : TextEffectBaseUpdater
    {
        public TextOutlineColorTransparencyUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_TEXTOUTLINE_TRANSPARENCY;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            return uiHelper.GetParameterSet(AppModule.ParameterType.TextOutlineColor, -1, -1);
        }

        /// <summary>
        /// This item is read as an unsigned integer instead of a float, and gives 0 when it is
        /// missing.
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
