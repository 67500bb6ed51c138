/*
 * Keeps the arrow-style list in step with the selection. A chart selection reads the chart arrow
 * index and queries the chart arrow action; any other selection uses the shape arrow index and
 * action.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
	class ArrowStyleListUpdater : HwordSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HwordUIHelper Helper = HwordFrame.GetUIHelper();
			// -1 selects no item; it is returned when no UI helper exists.
			if(Helper == null) 
				return -1;

			int Arrow = -1;
			
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			
			SelectionType selectionType = marker.GetSelectionType();
			// Only a Chart selection takes the chart path; every other selection type reads the
			// shape arrow index.
			if(selectionType == SelectionType.Chart)
				Arrow = Helper.GetChartArrowInfoIndex();
			else
				Arrow = Helper.GetArrowInfoIndex();

			return Arrow;
		}
		
		protected override bool OnIsEnabled()
		{
			bool bEnable = false;
			bool bChecked = false;
			int nActionID = 0;

			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			
			// Without a marker the list is disabled before the action manager is asked.
			if(marker == null)
				return false;
				
			SelectionType selectionType = marker.GetSelectionType();
			if(selectionType == SelectionType.Chart)
				nActionID = ACTION.ACTION_SHAPE_SET_CHART_ARROW;
			else
				nActionID = ACTION.ACTION_SHAPE_SET_ARROW_INFO;
				
			// The action manager sets bEnable by reference for the action chosen above, using the
			// active frame's marker, view and document.
			HwordActionManager.GetInstance().UpdateAction(HwordFrameManager.Instance.ActiveFrame.Marker, HwordFrameManager.Instance.ActiveFrame.ActiveView.GetViewProxy(), 
				HwordFrameManager.Instance.ActiveFrame.Document, nActionID, ref bEnable, ref bChecked);

			return bEnable;
		}
	}
}
