/*
 * Colour-button updater for the fill colour. GetParameterType returns the brush type when the
 * active frame's marker reports a chart selection and the shape common format type otherwise. The
 * button is enabled only when a marker exists and the selection is not a line shape.
 */
using System;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Shape
{
    /// <summary>
    /// 填充的颜色Updater
    /// </summary>
    class ShapeFillColorWSUpdater : HwordColorButtonWSUpdater
    {
        public ShapeFillColorWSUpdater()
            : base(HwordAppModule.ParameterType.ShapeCommonFormat)
        {
        }

        /// <summary>
        /// This is evaluated against the active frame's marker on each call, so the type follows
        /// the current selection.
        /// </summary>
        protected override HwordAppModule.ParameterType GetParameterType()
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy markerProxy = hwordFrame.Marker;

            HwordAppModule.SelectionType selectType = markerProxy.GetSelectionType();
            if (selectType == HwordAppModule.SelectionType.Chart)
            {
                return HwordAppModule.ParameterType.Brush;
            }
            return HwordAppModule.ParameterType.ShapeCommonFormat;
        }

        /// <summary>
        /// A null marker or a line-shape selection disables the button, and every other selection
        /// enables it.
        /// </summary>
        protected override Boolean OnIsEnabled()
        {
            HwordFrame hwordFrame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy markerProxy = hwordFrame.Marker;
            if (markerProxy == null)
            {
                return false;
            }
            if (!markerProxy.IsLineShapeType())
            {
                return true;
            }
            return false;
        }
    }
}
