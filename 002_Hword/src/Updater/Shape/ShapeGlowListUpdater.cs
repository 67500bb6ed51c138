/*
 * Drives the owner-drawn glow gallery: a fixed list of 18 items drawn at 45 by 45. The highlighted
 * item comes from the UI helper's chart or shape glow index, depending on the selection type.
 */
using TalretecParameterSetModule;
using AppModule = HwordAppModule;

namespace Hword.Updater.Shape
{    
    class ShapeGlowListUpdater: HwordListOwnerDrawUpdater
    {
        public ShapeGlowListUpdater()
            : base()
        {
            this.ImageWidth = 45;
            this.ImageHeight = 45;
        }

        protected override int OnGetItemCount(string id)
        {
            // The count is fixed and depends neither on id nor on the current selection.
            return 18;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            AppModule.HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            AppModule.HwordMarkerProxy mark = frame.Marker;

            AppModule.SelectionType selectionType = mark.GetSelectionType();
            if (selectionType == AppModule.SelectionType.Chart)
            {
                // Charts use their own glow index rather than the shape one.
                return uiHelper.GetChartShapeGlowIndex();
            }

            return uiHelper.GetShapeGlowIndex();
        }        
    }
}
