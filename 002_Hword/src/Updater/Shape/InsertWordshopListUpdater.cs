/*
 * Drives an owner-drawn list of twenty 45-by-45 image items. The selected entry follows a glow
 * index from the UI helper: the chart glow index when a chart is selected, and the shape glow
 * index otherwise.
 */
using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using HwordAppModule;
using Hword.Util;


namespace Hword.Updater.Shape
{
    class InsertWordshopListUpdater : HwordListOwnerDrawUpdater
    {
        #region public member

        public InsertWordshopListUpdater()
            : base()
        {
            ImageWidth = 45;
            ImageHeight = 45;
        }
        #endregion

        #region protected member

        protected override int OnGetItemCount(string id)
        {
            // The count is fixed at 20, whatever the id or the document state.
            return 20;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            // Without a UI helper no index can be read, so -1 is reported instead.
            HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
            if (null == uiHelper)
            {
                return -1;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType stype = marker.GetSelectionType();
            if (SelectionType.hspst_chart == stype)
            {
               return uiHelper.GetChartShapeGlowIndex();
            }
            else
            {
                return uiHelper.GetShapeGlowIndex();
            }
        }
        #endregion
    }
}
