/*
 * Chooses the shadow-colour parameter type for the colour picker: the chart variant for a chart
 * selection, otherwise the shape variant.
 */
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class ShapeShadowColorListUpdater : HwordColorPickerUpdater
    {
        /// <summary>
        /// The shape shadow list is the base default, which GetParameterType returns whenever the
        /// active frame or its UI helper is missing.
        /// </summary>
        public ShapeShadowColorListUpdater()
            : base(AppModule.ParameterType.ShadowColorList)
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
                return AppModule.ParameterType.ChartShadowColorList;
            }

            return AppModule.ParameterType.ShadowColorList;
        }
    }
}
