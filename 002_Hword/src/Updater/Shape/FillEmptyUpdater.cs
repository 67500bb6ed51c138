/*
 * Checks the widget when the selection's fill type index is 0. Charts read the chart brush type
 * and other selections read the shape fill type index.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HwordAppModule;
using Talretec.Foundation.Interface;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
    class FillEmptyUpdater : HwordUpdater
	{		
		protected override void OnUpdate(Widget widget, int flag)
		{
			HwordUIHelper Helper = HwordFrame.GetUIHelper();

			if(Helper == null) return;
			
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			
			int nfillType = -1;
			SelectionType nselectionType = marker.GetSelectionType();

			ITalretecCheckable checkable = widget as ITalretecCheckable;
			if(null == checkable) return;
			
			// Reset first, so any non-zero index leaves the widget unchecked.
			checkable.IsChecked = false;

			if(nselectionType == SelectionType.Chart)
			{
				// Called with false; OutlineEmptyUpdater calls the same method with true.
				nfillType = Helper.GetChartBrushType(false);
				if(nfillType == 0)
				{
					checkable.IsChecked = true;
					return;
				}
			}
			else
			{
				nfillType = Helper.GetShapeFillTypeIndex();
				if(nfillType == 0)
				{
					checkable.IsChecked = true;
				}
			}
		}
	}
}
