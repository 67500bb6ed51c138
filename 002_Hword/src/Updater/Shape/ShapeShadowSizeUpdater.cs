/*
 * Enables the shadow-size control depending on the selection. For a chart, it is enabled unless
 * the chart has an inner shadow. For other objects, it is disabled when the object-property set
 * reports the NONE shape-effect type. A missing UI helper, frame or parameter set disables it.
 */
using TalretecParameterSetModule;
using Talretec.Foundation.Interface;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class ShapeShadowSizeUpdater: HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            AppModule.HwordMarkerProxy mark = frame.Marker;

            AppModule.SelectionType selectionType = mark.GetSelectionType();

            // Defaults to enabled, so an object whose set lacks the effect-type item keeps the
            // control on.
            bool result = true;            
            if (selectionType == AppModule.SelectionType.Chart)
            {
                result = !uiHelper.ContainsInnerShadow();
            }
            else
            {                
                TalretecParameterSet parameterSet = uiHelper.GetParameterSet(AppModule.ParameterType.ObjectProperty, -1, -1);
                if (parameterSet == null)
                {
                    return false;
                }

                if (parameterSet.ItemExist(ConstantParameters.PARAMID_SHAPEEFF_TYPE))
                {
                    // The unsigned value is compared with NONE cast to int; any other effect type
                    // enables the control.
                    result = parameterSet.GetUInt(ConstantParameters.PARAMID_SHAPEEFF_TYPE) != (int)AppModule.ShapeEffectType.NONE;
                }

                parameterSet.Dispose();
                parameterSet = null;
            }
            

            return result;
        }
    }
}
