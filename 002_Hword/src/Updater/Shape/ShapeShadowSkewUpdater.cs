/*
 * Enables the shadow-skew control unless the selected object's property set reports the NONE
 * shape-effect type. It is disabled when the UI helper or parameter set is missing, and enabled
 * when the effect-type item is absent.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class ShapeShadowSkewUpdater: HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(AppModule.ParameterType.ObjectProperty, -1, -1);
            if (parameterSet == null)
            {
                return false;
            }

            bool result = true;
            if (parameterSet.ItemExist(ConstantParameters.PARAMID_SHAPEEFF_TYPE))
            {
                result = parameterSet.GetUInt(ConstantParameters.PARAMID_SHAPEEFF_TYPE) != (int)AppModule.ShapeEffectType.NONE;
            }

            // On the normal path the set is disposed once the effect type has been read.
            parameterSet.Dispose();
            parameterSet = null;

            return result;
        }
    }
}
