/*
 * Enables the bevel button only when the selected shape's auto-shape type, read from the
 * object-property parameter set, is one the active frame's marker reports as an extrusion shape. A
 * missing UI helper, parameter set or marker disables it.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{    
    class ShapeBevelButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            TalretecParameterSet set = uiHelper.GetParameterSet(AppModule.ParameterType.ObjectProperty, -1, -1);
            if (set == null)
            {
                return false;
            }
            // The type is read and the set disposed before the marker is consulted, so the set is
            // released even when a later check returns false.
            int shapeAuto = set.GetInt(ConstantParameters.PARAMID_TYPE_AUTESHAPE);
            set.Dispose();
            set = null;

            AppModule.HwordMarkerProxy mark = HwordFrameManager.Instance.ActiveFrame.Marker;
            if (mark == null)
            {
                return false;
            }

            if (!mark.IsExtrusionShape(shapeAuto))
            {
                return false;
            }
            
            return true;
        }
    }
}
