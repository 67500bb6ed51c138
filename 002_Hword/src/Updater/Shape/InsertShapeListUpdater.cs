/*
 * Fills the recent-shape list from the recent manager's group and item pairs, and selects the
 * current shape in the other shape lists. Each group index maps to a data source id, and the item
 * index picks the data inside that source. The recent list is rebuilt only when its count differs
 * from the number of pairs; with equal counts, each item is updated in place.
 */
using System;
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordAppModule;
using System.Drawing;
using Hword.Actor.Shape;

using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.Shape
{
	class InsertShapeListUpdater : HwordSelectEditableUpdater
	{
		#region Overrides
		protected override void OnInit(Widget widget)
		{
			base.OnInit(widget);

			List list = widget as List;
			if(null == list)
				return;

            // Only the list with id IDC_Recent is filled here; other lists keep what the base set
            // up.
            if (list.Id == "IDC_Recent")
			{
				List<KeyValuePair<int, int>> recentInfo = HwordApp.RecentManager.GetShapes("Hword");

				// For example, 5 items and 6 pairs clears the list and adds 6 new items. 6 items
				// and 6 pairs rewrites the caption, image and indices of each item.
				if(list.Count != recentInfo.Count)
				{
					list.Clear();
					foreach(KeyValuePair<int, int> aRecent in recentInfo)
					{
						string strDatasource = GetDataSource(aRecent.Key);
						DataSource datasource = HwordApp.DataSourceManager.GetAt(strDatasource);
						Data data = datasource.GetAt(aRecent.Value);
						
						list.Add(new RecentData(data.Caption, data.Image, aRecent.Key, aRecent.Value));
					}
				}
				else
				{
					// Update
					for(int i = 0; i < recentInfo.Count; i++)
					{
						string strDatasource = GetDataSource(recentInfo[i].Key);
						DataSource datasource = HwordApp.DataSourceManager.GetAt(strDatasource);
						Data data = datasource.GetAt(recentInfo[i].Value);

						list.GetItemAt(i).Caption = data.Caption;
						
						list.GetItemAt(i).SetImage(data.Image);

						(list.GetItemAt(i) as RecentData).GroupIndex = recentInfo[i].Key;
						(list.GetItemAt(i) as RecentData).ItemIndex = recentInfo[i].Value;
					}
				}
			}
		}

		/// <summary>
		/// The array order maps group index 0 to 7 onto data source ids.
		/// </summary>
		private string GetDataSource(int groupIndex)
		{
			string[] DataSourceIDs =
			{
				"IDD_HwordLineShape",
				"IDD_RectShape",
				"IDD_BaseShape",
				"IDD_BlockArrowShape",
				"IDD_MathShape",
				"IDD_FlowChartShape",
				"IDD_StarShape",
				"IDD_CalloutShape"
			};

			// A negative group index, or one of 8 or more, falls back to the first data source.
			if(groupIndex < 0 || DataSourceIDs.Length <= groupIndex)
				return DataSourceIDs[0];
			
			return DataSourceIDs[groupIndex];
		}

		protected override int OnGetSelectedIndex(string id)
		{
			if(id == null)
				return -1;

			HwordUIHelper uiHelper = HwordFrame.GetUIHelper();
			if(uiHelper == null)
				return -1;

			// The recent list never shows a selection.
			if(id == "IDC_Recent")
				return -1;

			KeyValuePair<int, int> ReturnValue = uiHelper.GetCurrentAddShapeUIIndex();

			int NCPShapeType = ReturnValue.Key;
			int nItemIndex = ReturnValue.Value;

			int mIndex = -1;
			
			int tempIndex = -1;
			// The list id maps to a shape type. The item index is returned only when that type
			// matches the shape being added; otherwise the result is -1.
			if(InsertShapeMap.GetMap().TryGetValue(id, out tempIndex))
			{
				if(NCPShapeType == tempIndex )
				{
					mIndex = nItemIndex;
					return mIndex;
				}
			}

			return mIndex;
		}
		#endregion
	}
}
