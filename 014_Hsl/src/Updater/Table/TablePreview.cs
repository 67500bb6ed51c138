/*
 * Sets the state of the table editing UI: enable flags, check marks, selected list indexes, button
 * images and list contents. The methods read the active frame from HslApp.Instance.Current, then
 * use that frame's UI helper or its IsEnabledAction answer. When the frame or helper is missing
 * they return false, -1 or an empty list, or they leave the widget as it is. Most classes only
 * bind a command to a base updater and add nothing of their own. The style gallery maps group Ids
 * to a group index and an item count. The border button panel is rebuilt in three passes from the
 * helper's disabled and selected index lists.
 */
using System;
using Hsl.Define;
using HslAppModule;
using System.Text;
using System.Collections.Generic;
using Talretec.Office.Util;
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls;

namespace Hsl.Updater.Table
{
	class DrawTableUpdater : HslCheckableUpdater
	{
	}

	class EraseTableUpdater : HslCheckableUpdater
	{
	}

	class TableObjectPropertyDlgUpdater : HslUpdater
	{
	}

	class TableHeaderRowUpdater :HslCheckableUpdater
	{
	}

	class TableHeaderColUpdater : HslCheckableUpdater
	{
	}
	class TableLastRowUpdater : HslCheckableUpdater
	{
	}
	class TableLastColUpdater : HslCheckableUpdater
	{
	}
	class TableLineRowUpdater : HslCheckableUpdater
	{
	}
	class TableLineColUpdater : HslCheckableUpdater
	{
	}
	/// <summary>
	/// An owner-drawn table style gallery split into groups. The base class asks, for each group
	/// Id, for its item count, its group position and its selected item.
	/// </summary>
	class TableStyleListUpdater : HslListOwnerDrawUpdater
	{
		/// <summary>
		/// Maps a group Id to (group index, item count). For example, IDC_Bright is group 1 and
		/// holds 21 styles.
		/// </summary>
		private Dictionary<string, KeyValuePair<int, int>> map = new Dictionary<string, KeyValuePair<int, int>>();

		public TableStyleListUpdater()
		{
			map.Add("IDC_General", new KeyValuePair<int, int>(0, 14));
			map.Add("IDC_Bright", new KeyValuePair<int, int>(1, 21));
			map.Add("IDC_Normal", new KeyValuePair<int, int>(2, 28));
			map.Add("IDC_Dark", new KeyValuePair<int, int>(3, 14));

			// The image size the base owner-draw code uses for each item in the gallery.
			ImageWidth = 56;
			ImageHeight = 41;
		}

		protected override int OnGetItemCount(string id)
		{
			// A null Id gives -1, while an Id that is not in the map gives 0 items.
			if (null == id)
				return -1;

			KeyValuePair<int, int> kv;
			if (!map.TryGetValue(id, out kv))
				return 0;

			return kv.Value;
		}

		protected override int OnGetGroupIndex(string id)
		{
			if (null == id)
				return -1;

			KeyValuePair<int, int> kv;
			// An unknown Id falls back to group 0, the same group as IDC_General.
			if (!map.TryGetValue(id, out kv))
				return 0;

			return kv.Key;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			if (null == id)
				return -1;
			HslFrame frame = HslApp.Instance.Current;
			if (null == frame)
				return -1;
			HslUIHelper ui = frame.GetUIHelper();
			if (null == ui)
				return -1;
			// The helper reports the current style as (group, index within group), and the index
			// goes only to the list whose group matches. For example, if the helper reports (2,
			// 5), IDC_Normal selects item 5 and IDC_Dark gets -1.
			int groupIndex = OnGetGroupIndex(id);
			KeyValuePair<int, int> kv = ui.GetTableStyleIndex();
			if (groupIndex == kv.Key)
				return kv.Value;
			else
				return -1;
		}

        /// <summary>
        /// This override and the next both return false, which switches off the matching base-class
        /// behaviour for this gallery.
        /// </summary>
        protected override bool IsCheckVisibleWidget()
        {
            return false;
        }
        protected override bool IsOwnerDrawItemClear()
        {
            return false;
        }
	}

	class ApplyTableStyleUpdater : HslUpdater
	{
	}

	class KeepTableStyleUpdater : HslUpdater
	{
	}

	class TableGuidelineUpdater : HslCheckableUpdater
	{
	}

    class TableBorderStyleButtonUpdater : HslUpdater
    {
        /// <summary>
        /// The button is enabled only when the base check passes and the current frame enables this
        /// button's action. With no frame it is disabled.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return false;
            return frame.IsEnabledAction(33203, true);
        }
    }

    class TableBorderUpdater : HslUpdater
    {
        /// <summary>
        /// Shows the current border style on the button by taking that style's image from a data
        /// source.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Button))
                return;

            // The app-wide property must hold a boxed int, or this cast throws. The helper then
            // converts the value into a position within the image sources.
            int index = (int)(HslApp.Instance.AppProperty.GetProperty(HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_BORDER_STYLE));

            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return;
            HslUIHelper ui = frame.GetUIHelper();
            if (null == ui)
                return;
            index = ui.ToBorderIndex(index);

            DataSource source = null;
            // Title-bar buttons use the IDD_TableBorder16 image set and all other buttons use
            // IDD_TableBorder. If the set is missing, or has no entry at the index, the image
            // stays as it was.
            if ((widget as Button).ContainerType == ContainerType.TitleBar)
                source = HslApp.DataSourceManager.GetAt("IDD_TableBorder16");
            else
                source = HslApp.DataSourceManager.GetAt("IDD_TableBorder");
            if (null == source)
                return;
            if (null == source.GetAt(index))
                return;
            (widget as Button).Image = source.GetAt(index).Image;
        }
    }

    class TableBorderListUpdater : HslMultiSelectEditableUpdater
    {
        /// <summary>
        /// With no frame or helper the method returns an empty list, so no border item shows as
        /// selected.
        /// </summary>
        protected override IList<int> OnGetSelectedIndexes(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return new List<int>();
            HslUIHelper ui = frame.GetUIHelper();
            if (null == ui)
                return new List<int>();

            return ui.GetTableBorderStyleIndexes();
        }
        protected override void OnEnabledItem(ITalretecMultiSelectEditable selectEditable)
        {
            if (null == selectEditable)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return;
            HslUIHelper ui = frame.GetUIHelper();
            if (null == ui)
                return;
            // Each update replaces the control's set of disabled indexes with the helper's current
            // set.
            selectEditable.DisableIndexes = ui.GetTableBorderStyleDisableIndexes();
        }
    }

    class TableBorderColorUpdater : HslColorButtonUpdater
    {
        /// <summary>
        /// Binds the color button to the table outline color property.
        /// </summary>
        public TableBorderColorUpdater()
            : base(HslDef.HslFrameProperty.HSL_PROPERTY_TABLE_OUTLINE_COLOR)
        {
        }
    }

    class TableBorderColorListUpdater : HslColorPickerUpdater
    {
        /// <summary>
        /// A color picker set up for the table border parameter.
        /// </summary>
        public TableBorderColorListUpdater()
            : base(ParameterType.eTableBorder)
        {
        }
    }

    class TableDashStyleListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Returns -1 when there is no frame or helper, the same value the style gallery uses for
        /// no selection. Otherwise it returns the helper's current dash style index.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return -1;
            HslUIHelper ui = frame.GetUIHelper();
            if (null == ui)
                return -1;
            return ui.GetTableDashStyleIndex();
        }
    }

    class TablePenWidthStyleListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Follows the same pattern as the dash style list, using the helper's pen width index.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return -1;
            HslUIHelper ui = frame.GetUIHelper();
            if (null == ui)
                return -1;
            return ui.GetTablePenWidthStyleIndex();
        }
    }

    class TableBorderOptionDlgUpdater : HslUpdater
    {
    }

    class TableFillColorUpdater : Shape.FillColorUpdater
    {
        /// <summary>
        /// Uses the same two-step enable test as the border style button, but with its own action
        /// id.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return false;
            return frame.IsEnabledAction(33125, true);
        }
    }

    class TableFillEmptyUpdater : Shape.FillEmptyUpdater
    {
    }

    class TableFillColorListUpdater : Shape.FillColorListUpdater
    {
    }

    class TableFillBackgroundColorUpdater : Shape.FillColorUpdater
    {
    }

    class TableFillBackgroundEmptyUpdater : HslCheckableUpdater
    {
    }

    class TableFillBackgroundColorListUpdater : HslColorPickerUpdater
    {
        public TableFillBackgroundColorListUpdater()
            : base(ParameterType.eTableFillBackground)
        {
        }
    }

    class TableEffectButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Uses the same two-step enable test, with the effect action's id.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return false;
            return frame.IsEnabledAction(33151, true);
        }
    }

    class InsertRowPrevUpdater : HslUpdater
    {
    }

    class InsertColPrevUpdater : HslUpdater
    {
    }

    class InsertColNextUpdater : HslUpdater
    {
    }

    class InsertRowNextUpdater : HslUpdater
    {
    }

    class RemoveColUpdater : HslUpdater
    {
    }

    class RemoveRowUpdater : HslUpdater
    {
    }

    class CellWidthUpdater : HslNumberEditableUpdater
    {
    }

    class CellHeightUpdater : HslNumberEditableUpdater
    {
    }

    class EqualCellWidthUpdater : HslUpdater
    {
    }

    class EqualCellHeightUpdater : HslUpdater
    {
    }

    class MergeCellUpdater : HslUpdater
    {
    }

    class SplitCellDlgUpdater : HslUpdater
    {
    }

    class CellMarginsButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Uses the same two-step enable test, with the cell margins action's id.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return false;
            return frame.IsEnabledAction(33192, true);
        }
    }

    class CellMarginsListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Returns -1 without a frame or helper; otherwise it returns the helper's cell margin
        /// index.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return -1;
            HslUIHelper ui = frame.GetUIHelper();
            if (null == ui)
                return -1;
            return ui.GetCellMarginIndex();
        }
    }

    class CellMarginsOptionWorkspaceUpdater : HslUpdater
    {
    }

    class FormulaButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Uses the same two-step enable test, with the formula action's id.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return false;
            return frame.IsEnabledAction(33209, true);
        }
    }

    class FormulaAddUpdater : HslUpdater
    {
    }

    class FormulaSubUpdater : HslUpdater
    {
    }

    class FormulaMultiUpdater : HslUpdater
    {
    }

    class FormulaDivUpdater : HslUpdater
    {
    }

    class FormulaAverageUpdater : HslUpdater
    {
    }

    class TableAutoFillUpdater : HslUpdater
    {
    }

    class TableUserAutoFillListUpdater : HslUpdater
    {
        /// <summary>
        /// Fills the list with the user's auto-fill entries, or with a single disabled placeholder
        /// when there are none.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is List))
                return;
            List list = widget as List;
            if (null == list)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return;
            HslUIHelper ui = frame.GetUIHelper();
            if (null == ui)
                return;
            bool autoFill;
            int autoFillCount;
            // These defaults (enabled, 8 entries) apply when there is no recent manager. Otherwise
            // GetAutoFillInfo can overwrite both values through ref.
            autoFill = true;
            autoFillCount = 8;

            OfficeRecentManager recentMgr = HslApp.RecentManager;
            if (null != recentMgr)
            {
                recentMgr.GetAutoFillInfo(ref autoFill, ref autoFillCount);
            }

            // When auto-fill is on and the count is positive, the helper's entries replace the
            // list and the method returns. A null or empty result falls through to the
            // placeholder, and by then the list has already been cleared.
            if (autoFill && 0 < autoFillCount)
            {
                List<string> mItems = ui.GetUserAutoFillList(autoFillCount);
                list.Clear();
                if (null != mItems && 0 < mItems.Count)
                {
                    foreach (string item in mItems)
                    {
                        Data data = new Data(item);
                        list.Add(data);
                    }
                    return;
                }
            }
            // The placeholder is rebuilt unless the list already holds exactly one item with that
            // caption, so repeated updates don't clear and re-add it. For example, three stale
            // entries, or one entry with another caption, are replaced, while a lone placeholder
            // is kept.
            if( (list.Count == 1 && list.GetItemAt(0).Caption != HslApp.StringManager.GetString("IDS_TableAutoFillNone",false))|| list.Count != 1 )
            {
                list.Clear();
                Data data = new Data(HslApp.StringManager.GetString("IDS_TableAutoFillNone",false));
                data.IsEnabled = false;
                list.Add(data);
            }
            return;
        }
    }

    class TableBorderZoneUpdater : HslUpdater
    {
        /// <summary>
        /// The border zone is visible only while the current frame enables the border action. With
        /// no frame, the visibility is left as it is.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return;
            if (frame.IsEnabledAction(33203, true))
                (widget as Talretec.Controls.Views.View).Visibility = AttrType.Visibility.Visible;
            else
                (widget as Talretec.Controls.Views.View).Visibility = AttrType.Visibility.Collapsed;
            return;
        }
    }

    class TableZoneHeaderUpdater : HslUpdater
    {
    }

    class TableBorderBtnUpdater : HslUpdater
    {
        /// <summary>
        /// Syncs the twelve border check buttons inside the panel with the helper's disabled and
        /// selected states.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
                return;
            Panel table = widget as Panel;
            if (null == table)
                return;
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return;
            HslUIHelper ui = frame.GetUIHelper();
            if (null == ui)
                return;

            // Both lists hold positions in borderIds. For example, index 4 is IDC_Top and index 11
            // is IDC_DiagUp. Indexes of 12 or more are skipped.
            IList<int> disIndexes = ui.GetTableBorderStyleDisableIndexes();
            IList<int> aryIndexes = ui.GetTableBorderStyleIndexes();
            //1. 恢复所有border按钮的状态
            string[] borderIds = { "IDC_Outside", "IDC_All", "IDC_Inside", "IDC_None", "IDC_Top",
								 "IDC_Bottom", "IDC_Left", "IDC_Right", "IDC_HInside", "IDC_VInside", "IDC_DiagDown", "IDC_DiagUp" };
            // Every button is reset first so that no state from an earlier selection remains.
            // Buttons that are not found in the panel, or are not checkable, are skipped.
            foreach (string id in borderIds)
            {
                ITalretecCheckable checkAble = table.Find(id, true) as ITalretecCheckable;
                if (null != checkAble)
                {
                    checkAble.IsEnabled = true;
                    checkAble.IsChecked = false;
                }
            }
            //2. 设置不用的为灰色
            foreach (int i in disIndexes)
            {
                if (i < borderIds.Length)
                {
                    ITalretecCheckable checkAble = table.Find(borderIds[i], true) as ITalretecCheckable;
                    if (null != checkAble)
                    {
                        checkAble.IsEnabled = false;
                    }
                }
            }
            //3. 设置选中的为true;
            foreach (int i in aryIndexes)
            {
                // Checking runs after disabling, so a button can be disabled and still show as
                // checked.
                if (i < borderIds.Length)
                {
                    ITalretecCheckable checkAble = table.Find(borderIds[i], true) as ITalretecCheckable;
                    if (null != checkAble)
                    {
                        checkAble.IsChecked = true;
                    }
                }
            }
        }
    }

    class ForcedResizeDecWidthUpdater : HslUpdater
    {
    }

    class ForcedResizeDecHeightUpdater : HslUpdater
    {
    }

    class ForcedResizeIncWidthUpdater : HslUpdater
    {
    }

    class ForcedResizeIncHeightUpdater : HslUpdater
    {
    }

    class MoveCellLeftUpdater : HslUpdater
    {
    }

    class MoveCellTopUpdater : HslUpdater
    {
    }

    class MoveCellRightUpdater : HslUpdater
    {
    }

    class MoveCellBottomUpdater : HslUpdater
    {
    }

    class SelectFirstCellUpdater : HslUpdater
    {
    }

    class TableInsertLineUpdater : HslUpdater
    {
    }

    class TableDeleteLineUpdater : HslUpdater
    {
    }

    class MoveCellBlockLeftUpdater : HslUpdater
    {
    }

    class MoveCellBlockUpUpdater : HslUpdater
    {
    }

    class MoveCellBlockRightUpdater : HslUpdater
    {
    }

    class MoveCellBlockDownUpdater : HslUpdater
    {
    }

    class SelectCellBlockExtUpdater : HslUpdater
    {
    }

    class SelectAllColCellUpdater : HslUpdater
    {
    }

    class SelectAllRowCellUpdater : HslUpdater
    {
    }

    class CurrentCellEditUpdater : HslUpdater
    {
    }

    class SelectTableUpdater : HslUpdater
    {
    }
    class SelectTableButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Uses the same two-step enable test, with the select-table action's id.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;
            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
                return false;
            return frame.IsEnabledAction(33202, true);
        }
        /// <summary>
        /// The fixed command name that the base class reads for this button.
        /// </summary>
        protected override string GetDRMCommandName()
        {
            return "SelectTableButton";
        }
    }
}
