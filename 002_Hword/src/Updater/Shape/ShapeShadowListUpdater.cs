/*
 * Selects the current shadow in one of three shadow lists. The helper returns a pair whose value
 * names the shadow kind and whose key is the item index. The list id maps to kind 0, 1 or 2, and
 * the key is returned only when the kinds match.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
    class ShapeShadowListUpdater : HwordSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			if(id == null) 
				return -1;
			
			HwordUIHelper Helper = HwordFrame.GetUIHelper();
			KeyValuePair<int, int> ReturnValue = new KeyValuePair<int, int>(-1,-1);
			
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			
			SelectionType selectionType = marker.GetSelectionType();
			if(selectionType == SelectionType.Chart)
				ReturnValue = Helper.GetChartShapeShadowIndex();
			else				
				ReturnValue = Helper.GetShapeShadowIndex();
				
			int nTabIndex = ReturnValue.Key;
			int nItemIndex = ReturnValue.Value;

			int mIndex = -1;
			
			int tempIndex = -1;
			
			// For example, the pair (3, 1) selects item 3 in IDC_InnerShadow and -1 in the outer
			// and perspective lists.
			if(id.Equals("IDC_OuterShadow"))
				tempIndex = 0;
			else if(id.Equals("IDC_InnerShadow"))
				tempIndex = 1;
			else if(id.Equals("IDC_PerspectiveShadow"))
				tempIndex = 2;
				
			if(nItemIndex == tempIndex)
			{
				mIndex = nTabIndex;
				return mIndex;
			}

			return mIndex;
		}
	}
}
