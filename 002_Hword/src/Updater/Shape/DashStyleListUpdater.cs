/*
 * Selects the dash style that matches the current selection. A chart selection reads the chart
 * index and any other selection reads the shape index; -1, returned when no UI helper exists,
 * selects nothing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
	class DashStyleListUpdater : HwordSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HwordUIHelper Helper = HwordFrame.GetUIHelper();
			if(Helper == null) 
				return -1;

			int DashStyle = -1;
			
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			
			SelectionType selectionType = marker.GetSelectionType();
			if(selectionType == SelectionType.Chart)
				DashStyle = Helper.GetChartDashStyleIndex();
			else
				DashStyle = Helper.GetDashStyleIndex();
				
			return DashStyle;
		}
	}
}
