/*
 * Drives slide-show ribbon and menu controls from the current frame and its UI helper. Enable
 * states come from the frame's action flags, and checked states and selections come from helper
 * queries. Several lists, combos and text fields are rebuilt or reformatted on each update. Most
 * overrides fetch LanneliaApp.Instance.Current first and, when it or the helper is missing, fall
 * back to false, 0, -1, null or leave the widget as is. Theme-show lists turn one show type number
 * into a group and position, rehearsal timers turn milliseconds into hh:mm:ss, and emphasis colors
 * turn a packed integer into RGB.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Media;
using LanneliaApp = Hsl.HslApp;
using LanneliaUpdater = Hsl.Updater.HslUpdater;
using LanneliaCheckableUpdater = Hsl.Updater.HslCheckableUpdater;
using LanneliaSelectEditableUpdater = Hsl.Updater.HslSelectEditableUpdater;
using LanneliaColorPickerUpdater = Hsl.Updater.HslColorPickerUpdater;
using static Hsl.Define.HslDef;
using HslAppModule;

namespace Lannelia.Updater.SlideShow
{
	class NavigatorPageListUpdater : LanneliaUpdater
	{
		/// <summary>
		/// Checks the menu item whose numeric Id equals the marker's current navigator page index.
		/// The item is unchecked first, so every other item ends unchecked, as does any item
		/// updated while no frame or marker exists. int.Parse throws FormatException when an Id
		/// isn't numeric text.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			var item = widget as MenuItemBase;
			if (item == null) return;

			item.IsChecked = false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return;

			var marker = frame.GetShowMarker();
			if (marker == null) return;
			if (marker.GetCurrentNavigatorPageIndex() == int.Parse(item.Id))
				item.IsChecked = true;
		}
	}
	class ShowHelpUpdater : LanneliaUpdater
	{

	}
	class AutoTransitionUpdater : LanneliaCheckableUpdater
	{
		/// <summary>
		/// Checked from the helper's auto-transition state; false without a frame or helper.
		/// </summary>
		protected override bool OnIsChecked()
		{
			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null) return false;

			return uiHelper.IsShowAutoTransition();
		}
	}
	class QuitRunShowUpdater : LanneliaUpdater
	{

	}
	class PreviewHandlerCopyUpdater : LanneliaUpdater
	{

	}
	class BreakBlackScreenUpdater : LanneliaUpdater
	{

	}
	class BreakWhiteScreenUpdater : LanneliaUpdater
	{

	}
	class VisibleInkUpdater : LanneliaCheckableUpdater
	{

	}
	class ShowEmpasisEffectStartUpdater : LanneliaCheckableUpdater
	{

	}
	class ShowEmpasisEffectStopUpdater : LanneliaCheckableUpdater
	{

	}
	class ThemeShowButtonUpdater : LanneliaUpdater
	{
		/// <summary>
		/// Same enable pattern as the other buttons: base check, current frame, then the theme-show
		/// action flag.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled()) return false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_THEMESHOW_BUTTON);
		}
	}
	class ViewThemeShowUpdater : LanneliaUpdater
	{

	}
	class ViewThemeShowButtonUpdater : ViewThemeShowUpdater
	{

	}
	class ThemeShowListUpdater : LanneliaUpdater
	{
		/// <summary>
		/// Sets the selected position of one of four theme-show group lists from the helper's show
		/// type. Lists with other ids are left untouched.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if(null == widget)
			{
				return;
			}

			var frame = LanneliaApp.Instance.Current;
			if (null == frame)
			{
				return;
			}

			var groupItem = widget as List;
			if(null == groupItem)
			{
				return;
			}
			var groupIndex = GetGroupIndex(groupItem.Id);
			if (-1 == groupIndex)
			{
				return;
			}
			var uiHelper = frame.GetUIHelper();
			if (null == uiHelper)
			{
				return;
			}

			var showType = uiHelper.GetThemeShowType();
			groupItem.SelectedIndex = GetIndex(showType, groupIndex);


		}

		/// <summary>
		/// Maps a group list id to 0 through 3; any other id gives -1, which stops the update.
		/// </summary>
		private int GetGroupIndex(string groupString)
		{
			switch(groupString)
			{
				case "IDC_Media":
					return 0;
				case "IDC_Season":
					return 1;
				case "IDC_Others":
					return 2;
				case "IDC_Custom":
					return 3;
				default:
					return -1;
			}
		}

		/// <summary>
		/// Converts a show type into a position inside the given group, or -1 when the type belongs
		/// to another group so that list shows no selection. Type 0 is position 0 of group 3, types
		/// 1 to 3 are positions 0 to 2 of group 0, types 4 to 7 are positions 0 to 3 of group 1,
		/// and types 8 to 13 are positions 0 to 5 of group 2. Example: type 6 with group 1 gives 2
		/// and with group 2 gives -1. Types above 13 give -1 in every group.
		/// </summary>
		private int GetIndex(int type, int groupIndex)
		{
			switch(type)
			{
				case 0:
					if(groupIndex == 3)
					{
						return 0;
					}
					break;
				case 1:
					if (groupIndex == 0)
					{
						return 0;
					}
					break;
				case 2:
					if (groupIndex == 0)
					{
						return 1;
					}
					break;
				case 3:
					if (groupIndex == 0)
					{
						return 2;
					}
					break;
				case 4:
					if (groupIndex == 1)
					{
						return 0;
					}
					break;
				case 5:
					if (groupIndex == 1)
					{
						return 1;
					}
					break;
				case 6:
					if (groupIndex == 1)
					{
						return 2;
					}
					break;
				case 7:
					if (groupIndex == 1)
					{
						return 3;
					}
					break;
				case 8:
					if (groupIndex == 2)
					{
						return 0;
					}
					break;
				case 9:
					if (groupIndex == 2)
					{
						return 1;
					}
					break;
				case 10:
					if (groupIndex == 2)
					{
						return 2;
					}
					break;
				case 11:
					if (groupIndex == 2)
					{
						return 3;
					}
					break;
				case 12:
					if (groupIndex == 2)
					{
						return 4;
					}
					break;
				case 13:
					if (groupIndex == 2)
					{
						return 5;
					}
					break;
			}
			return -1;
		}
	}
	class ThemeShowCustomLinearUpdater : LanneliaUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (null == widget)
			{
				return;
			}
			var frame = LanneliaApp.Instance.Current;
			if (null == frame)
			{
				return;
			}
			var linear = widget as Linear;
			if(null == linear)
			{
				return;
			}
			// Collapsed first so the panel stays hidden when the helper is missing. It is shown
			// only for show type 0, the type GetIndex places in the IDC_Custom group.
			linear.Visibility = AttrType.Visibility.Collapsed;
			var uiHelper = frame.GetUIHelper();
			if(null == uiHelper)
			{
				return;
			}
			if(uiHelper.GetThemeShowType() == 0)
			{
				linear.Visibility = AttrType.Visibility.Visible;
			}
		}
	}
	class SetupThemeShowDlgUpdater : LanneliaUpdater
	{

	}
	class CustomShowDlgUpdater : LanneliaUpdater
	{

	}
	class CreateShowDlgUpdater : LanneliaUpdater
	{

	}
	class HideSlideUpdater : LanneliaCheckableUpdater
	{

	}
	class ShowSlideFixedUpdater : LanneliaSelectEditableUpdater
	{
		/// <summary>
		/// Falls back to 0 rather than -1 when no frame or helper exists, so the first entry stays
		/// selected.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return 0;

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null) return 0;

			return uiHelper.GetShowPreviewViewState();

		}
	}
	class RehearsalUpdater : LanneliaUpdater
	{

	}
	class RehearsalGoUpdater : LanneliaUpdater
	{

	}
	class RehearsalPauseUpdater : LanneliaCheckableUpdater
	{
		protected override bool OnIsChecked()
		{
			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;

			// Checked while the frame reports rehearsal as paused; false without a frame.
			return frame.IsReheasalPause();
		}
	}
	class RehearsalRepeatUpdater : LanneliaUpdater
	{

	}
	class RehearsalTimeUpdater : LanneliaUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			var edit = widget as Edit;
			if (edit == null) return;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return;

			// The frame's time is in milliseconds, and integer division drops the remainder.
			// Example: 3723500 ms gives 3723 s, then 1 hour, 2 minutes and 3 seconds, shown as
			// 01:02:03. Hours are not wrapped at 24, so the field simply grows.
			uint sec = frame.GetRehearsalTime() / 1000;
			uint hour = sec / (60 * 60);
			uint min = (sec % (60 * 60)) / 60;
			uint second = (sec % 60);

			edit.Text = string.Format("{0:00}:{1:00}:{2:00}", hour, min, second);
		}
	}
	class RehearsalTotalTimeUpdater : LanneliaUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			var label = widget as Label;
			if (label == null) return;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return;

			// Same conversion as RehearsalTimeUpdater, applied to the total time and written to a
			// label caption instead of an edit.
			uint sec = frame.GetRehearsalTotalTime() / 1000;
			uint hour = sec / (60 * 60);
			uint min = (sec % (60 * 60)) / 60;
			uint second = (sec % 60);

			label.Caption = string.Format("{0:00}:{1:00}:{2:00}", hour, min, second);
		}
	}
	class UseTimingsUpdater : LanneliaCheckableUpdater
	{

	}
	class ShowMediaControlsUpdater : LanneliaCheckableUpdater
	{
		protected override bool OnIsChecked()
		{
			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null) return false;

			return uiHelper.IsShowMediaCtrls();
		}
	}
	class MonitorUpdater : LanneliaUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			var combo = widget as Combo;
			if (combo == null) return;

			// Selection is cleared before the frame checks, so without a frame or helper the old
			// items remain but none is selected.
			combo.SelectedIndex = -1;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return;

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null) return;

			combo.Clear();

			// Index 0 is always the auto entry, so each monitor description lands one position
			// after its helper index.
			var item = new Data(LanneliaApp.StringManager.GetString("IDS_Auto"));
			combo.ItemsSource.Add(item);

			foreach (var desc in uiHelper.GetMonitorInfoDesc())
			{
				var data = new Data(desc);
				combo.ItemsSource.Add(data);
			}

			// The helper's selection is shifted by one for the auto entry: -1 becomes 0 (auto),
			// and any result outside the item range also falls back to auto. Example: with two
			// monitors and a helper value of 1, sel is 2, the second monitor.
			int sel = uiHelper.GetMonitorSelectInfo() + 1;

			if (sel < 0 || sel >= combo.ItemsSource.Count)
			{
				sel = 0;
			}

			combo.SelectedIndex = sel;
		}
	}
	class PresenterModeShowUpdater : LanneliaCheckableUpdater
	{
		/// <summary>
		/// Returning true reports updates as disabled for this checkable item.
		/// </summary>
		protected override bool IsDisableUpdate()
		{
			return true;
		}
	}
	class ViewShowsDlgUpdater : LanneliaUpdater
	{

	}
	class SetupShowDlgUpdater : LanneliaUpdater
	{

	}
	class SetupStampDlgUpdater : LanneliaUpdater
	{

	}
	class ShowEmpasisEffectUpdater : LanneliaCheckableUpdater
	{

	}
	class EmphasisColorUpdater : LanneliaUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled()) return false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			// Enabled only when the base allows it and the frame's emphasis-color action is
			// enabled.
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_EMPHASIS_COLOR);
		}

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
			{
				return;
			}

			var frame = LanneliaApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
			{
				return;
			}

			ColorButton colorButton = null;
			if (widget is ColorButton)
			{
				colorButton = widget as ColorButton;
			}

			if (colorButton == null)
			{
				return;
			}

			// The color integer's bytes come out in machine byte order. On little-endian hardware
			// the lowest byte becomes red, the next green and the next blue, so 0x00332211 gives
			// red 0x11, green 0x22 and blue 0x33, and the fourth byte is ignored.
			byte[] byColors = BitConverter.GetBytes(uiHelper.GetEmphasisColor());
			var colorInfo = new ColorInfo(Color.FromRgb(byColors[0], byColors[1], byColors[2]));
			// The background parameter set supplies the color scheme attached to the color and is
			// disposed right after the conversion. With no set, the color carries no scheme.
			var bgParameterSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.Background);
			if (bgParameterSet != null)
			{
				var colorScheme = Talretec.Office.Util.ParameterSetUtil.ToColorScheme(bgParameterSet);
				if (colorInfo != null)
				{
					colorInfo.ColorSchemeRef = colorScheme;
				}
				bgParameterSet.Dispose();
			}

			colorButton.ColorInfo = colorInfo;
		}
	}
	class EmphasisColorListUpdater : LanneliaColorPickerUpdater
	{
		public EmphasisColorListUpdater() : base(HslAppModule.ParameterType.EmphasisColor) { }

		/// <summary>
		/// Uses the same byte order as EmphasisColorUpdater but returns a plain color with no
		/// scheme, or null when no frame or helper exists.
		/// </summary>
		protected override ColorInfo OnGetColorInfo()
		{
			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return null;

			var uiHelper = frame.GetUIHelper();
			if (uiHelper == null) return null;

			byte[] byColors = BitConverter.GetBytes(uiHelper.GetEmphasisColor());
			return new ColorInfo(Color.FromRgb(byColors[0], byColors[1], byColors[2]));
		}
	}
	class CustomShowButtonUpdater : LanneliaUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled()) return false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_CUSTOMSHOW_BUTTON);
		}

		protected override string GetDRMCommandName()
		{
			return "CustomShowButton";
		}
	}
	class CustomShowListUpdater : LanneliaUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
			{
				return;
			}

			var showList = widget as List;
			if (showList == null)
			{
				return;
			}

			// Cleared before the frame check, so with no current frame the list ends empty.
			showList.Clear();

			var frame = LanneliaApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			int nCustomShowsCount = frame.GetCustomShowsCount();
			// With no custom shows, a single disabled placeholder is added so the list isn't blank
			// and the entry can't be picked.
			if (nCustomShowsCount == 0)
			{
				var data = new Data(LanneliaApp.StringManager.GetString("IDS_CustomShowNone"));
				data.IsEnabled = false;
				showList.Add(data);
				return;
			}

			// Names are added in the frame's order, 0 up to the count it reports.
			for (int i = 0; i < nCustomShowsCount; i++)
			{
				var data = new Data(frame.GetCustomShowsName(i));
				showList.Add(data);
			}
		}
	}
	class CursorArrowUpdater : LanneliaCheckableUpdater
	{

	}
	class CursorFingerUpdater : LanneliaCheckableUpdater
	{

	}
	class CursorBigArrowUpdater : LanneliaCheckableUpdater
	{

	}
	class CursorCatUpdater : LanneliaCheckableUpdater
	{

	}
	class CursorStarUpdater : LanneliaCheckableUpdater
	{

	}
	class CursorBatonUpdater : LanneliaCheckableUpdater
	{

	}
    class PointerSpotlightUpdater : LanneliaUpdater
    {
 
    }
	class SpotlightZoomInUpdater : LanneliaUpdater
	{

	}
	class PointerSpotLaserUpdater : LanneliaCheckableUpdater
    {

    }

    class PointerLineLaserUpdater : LanneliaCheckableUpdater
    {
        
    }

	class AutoArrowModeUpdater : LanneliaCheckableUpdater
	{

	}
	class ShowArrowModeUpdater : LanneliaCheckableUpdater
	{

	}
	class HideArrowModeUpdater : LanneliaCheckableUpdater
	{

	}
	class StampButtonUpdater : LanneliaUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled()) return false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_STAMP_BUTTON);
		}

		protected override string GetDRMCommandName()
		{
			return "StampButton";
		}
	}
	class Stamp1Updater : LanneliaUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled()) return false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_STAMP_1_BUTTON);
		}

		protected override string GetDRMCommandName()
		{
			return "Stamp1";
		}
	}
	class Stamp2Updater : LanneliaUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled()) return false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_STAMP_2_BUTTON);
		}

		protected override string GetDRMCommandName()
		{
			return "Stamp2";
		}
	}
	class Stamp1ListUpdater : LanneliaSelectEditableUpdater
	{
		/// <summary>
		/// Selection comes from the helper's stamp index for this updater's ActionId; 0 is returned
		/// when no frame or helper exists.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			var frame = LanneliaApp.Instance.Current;
			if (null == frame)
			{
				return 0;
			}

			var helper = frame.GetUIHelper();
			if (null == helper)
			{
				return 0;
			}

			return helper.GetStampIndex(ActionId);
		}
	}
	class Stamp2ListUpdater : LanneliaSelectEditableUpdater
	{
		/// <summary>
		/// Same lookup as Stamp1ListUpdater, keyed by this instance's own ActionId.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			var frame = LanneliaApp.Instance.Current;
			if (null == frame)
			{
				return 0;
			}

			var helper = frame.GetUIHelper();
			if (null == helper)
			{
				return 0;
			}

			return helper.GetStampIndex(ActionId);
		}
	}
	class ShowMemoUpdater : LanneliaUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled()) return false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_MEMO_BUTTON);
		}
	}
	class ShowVisibleMemoUpdater : LanneliaCheckableUpdater
	{

	}
	class ShowAddMemoUpdater : LanneliaUpdater
	{

	}
	class ShowEditMemoUpdater : LanneliaUpdater
	{

	}
	class ShowCopyMemoUpdater : LanneliaUpdater
	{

	}
	class ShowInsertMemoUpdater : LanneliaUpdater
	{

	}
	class ShowRemoveMemoUpdater : LanneliaUpdater
	{

	}
	class InkPenUpdater : LanneliaCheckableUpdater
	{

	}
	class InkSignPenUpdater : LanneliaCheckableUpdater
	{

	}
	class InkMarkerSignPenUpdater : LanneliaCheckableUpdater
	{

	}
	class InkMarkerPenUpdater : LanneliaCheckableUpdater
	{

	}
	class InkEraseUpdater : LanneliaCheckableUpdater
	{

	}
	class InkEraserUpdater : LanneliaCheckableUpdater
	{

	}
	class InkColorUpdater : LanneliaColorPickerUpdater
	{
		/// <summary>
		/// Color picker bound to the ink color parameter type; its picking behaviour comes from the
		/// base picker updater.
		/// </summary>
		public InkColorUpdater() : base(HslAppModule.ParameterType.InkColorType) { }
	}
	class InkColorButtonUpdater : LanneliaUpdater
	{
		/// <summary>
		/// Unlike the other button updaters, this does not consult base.OnIsEnabled, so only the
		/// frame's ink color action decides.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_INK_COLOR_BUTTON);
		}

		protected override bool OnIsCheckLayout()
		{
			return false;
		}
	}
	class ShowPenWidthStyleListUpdater : LanneliaSelectEditableUpdater
	{
		/// <summary>
		/// Finds the pen width list position for the current ink width, or -1 when the pen is a
		/// laser or no entry matches.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			var frame = LanneliaApp.Instance.Current;
			if (null == frame)
			{
				return -1;
			}
			if(PEN_TYPE.PEN_TYPE_LASER == frame.GetShowPenType())
			{
				return -1;
			}
			var helper = frame.GetUIHelper();

			float inkWidth = 0.0f;
			// With no ink parameter set, the width stays 0.0f before conversion.
			var inkParam = helper.GetParameterSet(HslAppModule.ParameterType.InkSet, 0, 0);
			if (null != inkParam)
			{
				inkWidth = inkParam.GetFloat((int)eHPPenAttributes.ePenAttr_ColorScheme_txLineWidth);
			}
			// The width is converted to points with LogicalToPt and matched by exact float
			// equality against these ten entries. A width converting to exactly 1.5 selects index
			// 4, while a value such as 1.49 selects nothing.
			float[] szWidthList = new float[] { 0.25f, 0.5f, 0.75f, 1.00f, 1.50f, 2.25f, 3.00f, 4.50f, 6.00f, 24f};
			var pt = (float)Talretec.Office.Util.UnitConverter.LogicalToPt(inkWidth, 914400);
			for (int i = 0; i < szWidthList.Length; i++)
			{
				if(szWidthList[i] == pt)
				{
					return i;
				}
			}

			return -1;
		}

	}

	class TtsInputButtonUpdater : LanneliaUpdater
	{
		protected override bool OnIsEnabled()
		{
			// Enabled only when the base allows it and the frame's TTS input action is enabled.
			if (!base.OnIsEnabled()) return false;

			var frame = LanneliaApp.Instance.Current;
			if (frame == null) return false;
			return frame.IsEnabledAction((int)SHOW_ACTION_INDEX.SHOW_ACTION_TTSINPUT_BUTTON);
		}
	}
	class TtsInputTextDlgUpdater : LanneliaUpdater
	{

	}
	class TtsNoteTextDlgUpdater : LanneliaUpdater
	{

	}
	class ShowArrowShowHideUpdater : LanneliaUpdater
	{

	}
	class ShowNextHidePageUpdater : LanneliaUpdater
	{

	}
	class ShowTrayWindowUpdater : LanneliaUpdater
	{

	}
	class ShowSlideShowPopupMenuUpdater : LanneliaUpdater
	{

	}
	class ShowChangeDisplayUpdater : LanneliaUpdater
	{

	}
}
