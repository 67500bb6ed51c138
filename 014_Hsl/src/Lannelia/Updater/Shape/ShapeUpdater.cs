/*
 * Keeps the shape ribbon controls in step with the current frame. Enable states come from the
 * frame's action flags. The recent-shapes list is filled from the recent manager through the
 * data-source manager. List selection follows the UI helper's current add-shape (group, item)
 * pair, and the toolbox text-box button swaps its image and command by that same pair. Most
 * overrides look up LanneliaApp.Instance.Current and its helper first and return false, -1 or
 * nothing when either is missing. Three point updaters share one checked test keyed by each
 * instance's ActionId.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Collections.Generic;
using LanneliaApp = Hsl.HslApp;
using LanneliaUpdater = Hsl.Updater.HslUpdater;
using LanneliaCheckableUpdater = Hsl.Updater.HslCheckableUpdater;
using LanneliaSelectEditableUpdater = Hsl.Updater.HslSelectEditableUpdater;

namespace Lannelia.Updater.Shape
{
	class InsertShapeButtonUpdater : LanneliaUpdater
	{
		/// <summary>
		/// Enabled only when the base updater allows it and a current frame reports the
		/// insert-shape button action as enabled.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled()) return false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_INSERT_SHAPE_BUTTON);
		}
	}
	class InsertShapeListUpdater : LanneliaSelectEditableUpdater
	{
		protected override void OnInit(Talretec.Controls.Widgets.Widget widget)
		{
			base.OnInit(widget);
			//初始化最近使用列表内容
			if (widget is Talretec.Controls.Widgets.List)
			{
				var shapeList = widget as Talretec.Controls.Widgets.List;
				//最近使用列表
				if (shapeList.Id == "IDC_Recent")
				{
					//获取最近使用的形状
					List<KeyValuePair<int, int>> recentList = LanneliaApp.RecentManager.GetShapes("MelvaNor");
					// The list is rebuilt only when the item count changed. With an equal count,
					// the existing RecentData items are updated in place at the same positions, so
					// only caption, image and indexes change. Each recent entry is a (group, item)
					// pair: the group picks a data source by name and the item indexes into it.
					if (shapeList.Count != recentList.Count)
					{
						shapeList.Clear();
						foreach (var recentItem in recentList)
						{
							string szSource = GetDataSource(recentItem.Key);
							// Example: recent pair (3, 7) reads item 7 of the IDD_BlockArrowShape
							// source.
							var sourceItem = LanneliaApp.DataSourceManager.GetAt(szSource).GetAt(recentItem.Value);
							shapeList.Add(new RecentData(sourceItem.Caption, sourceItem.Image, recentItem.Key, recentItem.Value));
						}
					}
					else
					{
						for (int i = 0; i < recentList.Count; i++)
						{
							string szSource = GetDataSource(recentList[i].Key);
							var sourceItem = LanneliaApp.DataSourceManager.GetAt(szSource).GetAt(recentList[i].Value);
							shapeList.GetItemAt(i).Caption = sourceItem.Caption;
							if(shapeList.GetItemAt(i).GetImage() != null)
							{
								shapeList.GetItemAt(i).SetImage(null);
							}
							shapeList.GetItemAt(i).SetImage(sourceItem.Image);
							(shapeList.GetItemAt(i) as RecentData).GroupIndex = recentList[i].Key;
							(shapeList.GetItemAt(i) as RecentData).ItemIndex = recentList[i].Value;
						}
					}


				}

			}
		}
		/// <summary>
		/// Maps a shape group index to its data-source id by position in the array. Any index below
		/// 0, or at or past the array length, falls back to the first entry. Example: 3 gives
		/// "IDD_BlockArrowShape", while 9 or -1 both give "IDD_LineShape".
		/// </summary>
		private string GetDataSource(int groupIndex)
		{
			string[] szSource = new string[] {  
				"IDD_LineShape",
				"IDD_RectShape",
				"IDD_BaseShape",
				"IDD_BlockArrowShape",
				"IDD_MathShape",
				"IDD_FlowChartShape",
				"IDD_StarShape",
				"IDD_CalloutShape",
				"IDD_ExecuteButtonShape",
			};
			if(groupIndex < 0 || szSource.Length <= groupIndex)
			{
				return szSource[0];
			}
			return szSource[groupIndex];
		}
		/// <summary>
		/// Returns the item to highlight in the list named by id, or -1 for none. A null id, a
		/// missing frame or helper, and the recent list all give -1.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			if (id == null) return -1;
			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return -1;

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null) return -1;
			//不选中最近使用时
			if (id == "IDC_Recent")
			{
				return -1;
			}

			var typeIndex = uiHelper.GetCurrentAddShapeUIIndex();
			int groupIndex = typeIndex.Key;
			int itemIndex = typeIndex.Value;

			int runningIndex = -1;
			int sourceMapIndex = -1;
			// The list id is looked up in InsertShapeMap to get its group, and the current item
			// index is returned only when that group matches the helper's current group. Example:
			// current pair (2, 5) with the list mapped to 2 gives 5, mapped to 4 gives -1, and an
			// id missing from the map gives -1.
			if (Hsl.Actor.Shape.InsertShapeMap.GetMap().TryGetValue(id, out sourceMapIndex)
				&& groupIndex == sourceMapIndex)
			{
				runningIndex = itemIndex;
			}
			return runningIndex;
		}
	}
	class InsertTextBoxUpdater : LanneliaUpdater
	{
		/// <summary>
		/// Same group numbering as GetDataSource's array, where position 2 is the IDD_BaseShape
		/// source.
		/// </summary>
		private const int BaseShapeGroupIndex = 2;

		protected override void OnUpdate(Widget widget, int flag)
		{
			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return;
			var uiHelper = frame.GetUIHelper();
			if (null == uiHelper)
			{
				return;
			}

			Button button = widget as Button;
			if (button == null)
			{
				return;
			}

			var typeIndex = uiHelper.GetCurrentAddShapeUIIndex();
			int groupIndex = typeIndex.Key;
			int itemIndex = typeIndex.Value;
			Talretec.Controls.Image image = null;
			Command command = null;
			int actionID = 0;

			// Only toolbox buttons are changed. For base-shape items 0 and 1 the button takes the
			// horizontal or vertical text-box image and command. Any other pair leaves actionID at
			// 0 and keeps the button's current image and command.
			if (button.ContainerType == ContainerType.ToolBox)
			{
				if (groupIndex == BaseShapeGroupIndex
					 && itemIndex == 0)
				{
					image = LanneliaApp.ImageManager.GetImage("lg_inserthoriztextbox.png");
					command = LanneliaApp.CommandManager.GetCommand("InsertHorizTextBox");
					actionID = (int)SHOW_ACTION_INDEX.SHOW_ACTION_INSERT_HORIZTEXTBOX_BUTTON;
				}
				else if (groupIndex == BaseShapeGroupIndex
					 && itemIndex == 1)
				{
					image = LanneliaApp.ImageManager.GetImage("lg_insertverttextbox.png");
					command = LanneliaApp.CommandManager.GetCommand("InsertVertTextBox");
					actionID = (int)SHOW_ACTION_INDEX.SHOW_ACTION_INSERT_VERTTEXTBOX_BUTTON;
				}

				if (command != null && image != null)
				{
					(button as ICommandChangeable)?.SetData(image, command);
				}
				// The checked state is still set when no swap happened, using whatever actionID
				// was chosen above.
				if (!(widget is ITalretecCheckable))
				{
					return;
				}
				(widget as ITalretecCheckable).IsChecked = OnIsChecked(actionID);
			}
		}
		/// <summary>
		/// Public and static so it needs no updater instance; it returns false when no frame is
		/// current.
		/// </summary>
		public static bool OnIsChecked(int actionID)
		{
			var frame = LanneliaApp.Instance.Current;
			if (frame != null)
			{
				return frame.IsCheckedAction(actionID);
			}
			return false;
		}
	}

	class InsertHorizTextBoxUpdater : LanneliaCheckableUpdater
	{

	}
	class InsertVertTextBoxUpdater : LanneliaCheckableUpdater
	{

	}
	class ChangeShapeButtonUpdater : LanneliaUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled()) return false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_CHANGE_SHAPE_BUTTON);
		}
	}
	class ChangeShapeListUpdater : LanneliaUpdater
	{
	}

	class EditSegmentUpdater : LanneliaCheckableUpdater
	{

	}
	class InsertPointUpdater : LanneliaUpdater
	{

	}
	class RemovePointUpdater : LanneliaUpdater
	{

	}

	class RemoveSegmentUpdater : LanneliaUpdater
	{

	}
	class OpenPathSegmentUpdater : LanneliaUpdater
	{

	}
	class ClosePathSegmentUpdater : LanneliaUpdater
	{

	}
	class PointCheckBaseUpdater : LanneliaCheckableUpdater
	{
		/// <summary>
		/// Shared by the soft, line and edge point updaters, which differ only in the ActionId
		/// passed to the helper's IsCheckedSegmentEdtPoint. It is false when no frame or helper
		/// exists.
		/// </summary>
		protected override bool OnIsChecked()
		{
			var frame = LanneliaApp.Instance.Current;
			if (null == frame)
			{
				return false;
			}
			var helper = frame.GetUIHelper();
			if (null == helper)
			{
				return false;
			}
			return helper.IsCheckedSegmentEdtPoint(ActionId);
		}
	}
	
	class SoftPointUpdater : PointCheckBaseUpdater
	{

	}
	class LinePointUpdater : PointCheckBaseUpdater
	{

	}
	class EdgePointUpdater : PointCheckBaseUpdater
	{

	}
	class LineSegmentUpdater : LanneliaUpdater
	{

	}
	class CurveSegmentUpdater : LanneliaUpdater
	{

	}
	class EndSegmentEditUpdater : LanneliaUpdater
	{

	}
	class ResetConnectionUpdater : LanneliaUpdater
	{

	}
}
