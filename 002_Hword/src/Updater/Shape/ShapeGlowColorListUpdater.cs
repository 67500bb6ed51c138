/*
 * Chooses which glow-colour parameter type the colour picker reads: the chart variant when the
 * marker reports a chart selection, otherwise the shape variant.
 */
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class ShapeGlowColorListUpdater : HwordColorPickerUpdater
    {
        /// <summary>
        /// The base is given the shape glow list as its default type, which GetParameterType falls
        /// back to when there is no active frame or UI helper.
        /// </summary>
        public ShapeGlowColorListUpdater()
            : base(AppModule.ParameterType.GlowColorList)
        {

        }

        protected override AppModule.ParameterType GetParameterType()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return base.GetParameterType();
            }

            AppModule.HwordUIHelper uiHelper = frame.FrameProxy.GetUIHelper();
            if (uiHelper == null)
            {
                return base.GetParameterType();
            }

            AppModule.HwordMarkerProxy mark = frame.Marker;
            
            AppModule.SelectionType selectionType = mark.GetSelectionType();
            if (selectionType == AppModule.SelectionType.Chart)
            {
                return AppModule.ParameterType.ChartGlowColorList;
            }

            return AppModule.ParameterType.GlowColorList;
        }
    }    
}
