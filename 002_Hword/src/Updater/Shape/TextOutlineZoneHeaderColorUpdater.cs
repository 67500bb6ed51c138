/*
 * Text outline colour header for the fill zone. It reads the text outline colour parameter type
 * and is disabled when there is no marker, on a maths selection or under document protection;
 * otherwise it defers to the base enable check.
 */
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{
    class TextOutlineZoneHeaderColorUpdater: FillZoneHeaderColorUpdater
    {
        protected override AppModule.ParameterType GetParameterType()
        {
            return AppModule.ParameterType.TextOutLineColor;
        }

        protected override bool OnIsEnabled()
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            AppModule.HwordMarkerProxy mark = frame.Marker;
            if (mark == null)
            {
                return false;
            }

            if (mark.IsInMathRange() || mark.IsOnlyMathSelection())
            {
                return false;
            }

            // Protection is looked up through the marker's status manager and its
            // document-properties handler.
            if (mark.GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().IsDocumentProtectionState())
            {
                return false;
            }

            return base.OnIsEnabled();
        }
    }
}
