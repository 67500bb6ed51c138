/*
 * Selects the pen width that matches the current selection. A chart selection reads the chart
 * thickness index and any other selection reads the shape thickness index; -1, returned when no UI
 * helper exists, selects nothing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
	class PenWidthStyleListUpdater : HwordSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HwordUIHelper Helper = HwordFrame.GetUIHelper();
			if(Helper == null) 
				return -1;
				
			int Thickness = -1;
			
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			
			SelectionType selectionType = marker.GetSelectionType();
			if(selectionType == SelectionType.Chart)
				Thickness = Helper.GetChartThicknessIndex();
			else
				Thickness = Helper.GetThicknessIndex();

			return Thickness;
		}
	}
}
