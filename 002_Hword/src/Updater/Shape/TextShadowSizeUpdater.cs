/*
 * Shows text shadow size from the outer-shadow parameter set requested with the predefined outer
 * shadow type and argument 3. The control is enabled only when the text shadow effect set does not
 * report the NONE effect type.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextShadowSizeUpdater : TextEffectBaseUpdater
    {
        public TextShadowSizeUpdater()
        {
            this.SetId = ConstantParameters.PARAMID_QUICKSTYLE_OUTERSHADOW_SIZE;
        }

        protected override TalretecParameterSet CreateTalretecParameterSet(ref AppModule.HwordUIHelper uiHelper)
        {
            TalretecParameterSet result = uiHelper.GetParameterSet(AppModule.ParameterType.TextOuterShadowEffect
                , (int)AppModule.HwordTextArtEffectType.OUTE_EFFECT_DRAG_SHADOW_OUTER_PREDEFINITE, 3);
            return result;
        }

        /// <summary>
        /// Size is read as a signed integer rather than a float, and is 0 when the item is missing.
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

        protected override bool OnIsEnabled()
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            // Enablement reads a different set from the one the value comes from: the text shadow
            // effect, requested with -1 for both extra arguments.
            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(AppModule.ParameterType.TextShadowEffect, -1, -1);
            if (parameterSet == null)
            {
                return false;
            }

            // Enabled by default, so a set without the effect-type item leaves the control on. No
            // UI helper or no set disables it.
            bool result = true;
            if (parameterSet.ItemExist(ConstantParameters.PARAMID_SHAPEEFF_TYPE))
            {
                result = parameterSet.GetUInt(ConstantParameters.PARAMID_SHAPEEFF_TYPE) != (int)AppModule.ShapeEffectType.NONE;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return result;
        }
    }
}
