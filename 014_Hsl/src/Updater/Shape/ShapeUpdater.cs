/*
 * Refreshes shape, fill, bevel and 3D formatting widgets from the selection state of the current
 * HslFrame. Each OnUpdate starts from HslApp.Instance.Current and, where needed, its UI helper. It
 * then reads one parameter set from the frame's PropertyCache, such as transformation, brush,
 * bevel, Sp3D or Scene3D. It checks that the items it needs exist and writes them into the widget
 * or the child controls it finds by id, marking a control "don't care" or disabling it when a
 * value is missing. Nested item sets obtained with GetItemSet are disposed once read, and color
 * infos get the current theme's ColorScheme before they reach a button. The many memberless
 * classes take their enabling and update behavior entirely from HslUpdater or HslCheckableUpdater.
 */
using System;
using System.Windows;
using Talretec.Office.Util;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Office.Shape;
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Controls.Panels;

namespace Hsl.Updater.Shape
{
	/// <summary>
	/// 원래크기 컨트롤에 텍스트를 변경하고, 기능 활성화 업데이트
	/// </summary>
	class OriginalSizeUpdater : HslUpdater
	{
		/// <summary>
		/// Sets the enable state first, from whether pictures are selected, so it is updated even
		/// when the transformation set below is missing. Then it fills the IDC_OriginalWidth and
		/// IDC_OriginalHeight text children with the picture's original size in centimetres.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return;
			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null) return;

			if (uiHelper.IsSelectedPictures())
			{
				widget.IsEnabled = true;
			}
			else
			{
				widget.IsEnabled = false;
			}


			TalretecParameterSet transSet = hslFrame.PropertyCache.GetTransformationSet();
			if (transSet == null) return;
			// Both labels are cleared if either dimension item is absent, so the panel never shows
			// a width without its height or the reverse.
			if (!transSet.ItemExist(Talretec.Office.Shape.ParameterId.OriginalImageWidth) ||
				!transSet.ItemExist(Talretec.Office.Shape.ParameterId.OriginalImageHeight))
			{
				(widget.Find("IDC_OriginalWidth") as ITalretecTextable).Text = string.Empty;
				(widget.Find("IDC_OriginalHeight") as ITalretecTextable).Text = string.Empty;
			}
			else
			{

				// GetOriginalSize returns logical units, which LogicalToCm turns into centimetres
				// using the Dpi of an Emu length unit. The result is printed with two decimals, so
				// a width of 3.456 cm is shown as "3.46 cm".
				System.Windows.Size ss = uiHelper.GetOriginalSize(transSet);
				Unit unit = Unit.Create(Emu.Length);
				int dpi = unit.Dpi;
				float width = UnitConverter.LogicalToCm(Convert.ToSingle(ss.Width), dpi);
				float height = UnitConverter.LogicalToCm(Convert.ToSingle(ss.Height), dpi);

				(widget.Find("IDC_OriginalWidth") as ITalretecTextable).Text = string.Format("{0:F2} cm", width);
				(widget.Find("IDC_OriginalHeight") as ITalretecTextable).Text = string.Format("{0:F2} cm", height);
			}

			transSet = null;
		}
	}
	/// <summary>
	/// Declares no members, so its enabling and updating come entirely from HslUpdater. The same
	/// holds for the other empty updater classes below.
	/// </summary>
	internal class GroupUpdater : HslUpdater
	{
	}
	internal class UngroupUpdater : HslUpdater
	{
	}
	internal class OrderFirstUpdater : HslUpdater
	{
	}
	internal class OrderFrontUpdater : HslUpdater
	{
	}
	internal class OrderLastUpdater : HslUpdater
	{
	}
	internal class OrderBackUpdater : HslUpdater
	{
	}
	internal class AlignLeftUpdater : HslUpdater
	{
	}
	internal class AlignCenterUpdater : HslUpdater
	{
	}
	internal class AlignRightUpdater : HslUpdater
	{
	}
	internal class AlignTopUpdater : HslUpdater
	{
	}
	internal class AlignMiddleUpdater : HslUpdater
	{
	}
	internal class AlignBottomUpdater : HslUpdater
	{
	}
	internal class AlignHorizSpaceEqualUpdater : HslUpdater
	{
	}
	internal class AlignVertSpaceEqualUpdater : HslUpdater
	{
	}
	/// <summary>
	/// Declares no members, so its checked and enabled handling come entirely from
	/// HslCheckableUpdater.
	/// </summary>
	internal class PageAlignModeUpdater : HslCheckableUpdater
	{
	}

	internal class ObjectAlignModeUpdater : HslCheckableUpdater
	{
		/// <summary>
		/// Enabled only when a current frame exists and that frame reports this updater's ActionId
		/// as pre-enabled; without a frame the result is false.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return false;

			return hslFrame.IsPreEnabledAction(this.ActionId);
		}

		/// <summary>
		/// Always returns true. What the base class does with this answer is decided in
		/// HslCheckableUpdater.
		/// </summary>
		protected override bool IsDisableUpdate()
		{
			return true;
		}
	}
	internal class ToggleSnapBoundsUpdater : HslCheckableUpdater
	{
	}
	internal class ToggleSnapGridUpdater : HslCheckableUpdater
	{
	}
	internal class Rotate270Updater : HslUpdater
	{
	}
	internal class Rotate90Updater : HslUpdater
	{
	}
	internal class FlipYUpdater : HslUpdater
	{
	}
	internal class FlipXUpdater : HslUpdater
	{
	}
	internal class ShapeDefaultPropertyUpdater : HslUpdater
	{
	}
	internal class LineDefaultPropertyUpdater : HslUpdater
	{
	}
	internal class TextboxDefaultPropertyUpdater : HslUpdater
	{
	}

	/// <summary>
	/// 색 채우기 업데이터
	/// </summary>
	class ShapeFillUpdater : HslUpdater {
		/// <summary>
		/// Shows the selection's solid fill color on the IDC_SolideShapeColor child. The path goes
		/// from the brush set to its BrushData item set, then to that set's ColorInfo item, which
		/// is converted and given the theme's color scheme. If BrushData is missing, the button
		/// keeps whatever it showed before.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag) {
			if (widget == null) return;
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return;
			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null) return;
			TalretecParameterSet brushSet = hslFrame.PropertyCache.GetBrushSet(false);
			if (brushSet == null) return;
			if (!brushSet.ItemExist(Talretec.Office.Shape.ParameterId.BrushData)) {
				brushSet = null;
				return;
			}

			TalretecParameterSet dataSet = brushSet.GetItemSet(Talretec.Office.Shape.ParameterId.BrushData);
			if (dataSet == null) {
				brushSet = null;
				return;
			}
			// The button is looked up only after dataSet was obtained, so this failure path has to
			// dispose dataSet itself before returning.
			ColorButton colorButton = widget.Find("IDC_SolideShapeColor") as ColorButton;
			if (colorButton == null) {
				dataSet.Dispose();
				dataSet = null;
				brushSet = null;
				return;
			}
			// Stays null when the data set has no ColorInfo item, and the button then receives a
			// null ColorInfo below.
			ColorInfo colorInfo = null;
			if (dataSet.ItemExist(Talretec.Office.Shape.ParameterId.ColorInfo)) {
				TalretecParameterSet colorSet = dataSet.GetItemSet(Talretec.Office.Shape.ParameterId.ColorInfo);
				colorInfo = colorSet.ToColorInfo();
				if (colorInfo != null) {
					// The theme set is requested with -1, -1 and disposed as soon as it has been
					// turned into a ColorScheme. That scheme is attached to the color info as
					// ColorSchemeRef.
					TalretecParameterSet theme = uiHelper.GetParameterSet(ParameterType.Theme, -1, -1);
					ColorScheme colorScheme = null;
					if (theme != null) {
						colorScheme = theme.ToColorScheme();
						colorInfo.ColorSchemeRef = colorScheme;
						theme.Dispose();
						theme = null;
					}
				}

				// 최근색상 설정
				uiHelper.SetRecentBrush(brushSet, false);

				colorSet.Dispose();
				colorSet = null;
			}
			// The ColorInfo assignment is wrapped in IsEventLock, which is reset to false right
			// afterwards, so this path never leaves the button locked.
			colorButton.IsEventLock = true;
			colorButton.ColorInfo = colorInfo;
			colorButton.IsEventLock = false;
			dataSet.Dispose();
			dataSet = null;
			brushSet = null;
		}
	}

	/// <summary>
	/// 구역 제목 색 베이스 (색 버튼 체크 표기 표형)
	/// </summary>
	class ZoneHeaderColorBaseUpdater : HslUpdater
	{
		/// <summary>
		/// Gives a header color button the theme color picked by its Id, then lets
		/// OnCheckedColorButton decide whether it is checked. For example, "IDC_Effect3" maps to
		/// Accent3 and "IDC_Bright" to Light1. Any Id not listed returns before the button is
		/// changed.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return;
			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null) return;

			if (widget == null) return;

			ColorButton colorButton = null;
			// Only a widget that is itself a ColorButton is handled; any other widget type ends
			// the update at the next check.
			if (widget is ColorButton)
			{
				colorButton = widget as ColorButton;
			}
			if (colorButton == null || colorButton.Id == null) return;

			// The Accent1 start value is overwritten by every matched case, and the default case
			// returns, so the value is never used on its own.
			Talretec.Controls.Widgets.ColorSchemeStyle colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.Accent1;

			switch (colorButton.Id)
			{
				case "IDC_Bright":
					colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.Light1;
					break;
				case "IDC_Dark":
					colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.Dark1;
					break;
				case "IDC_Effect1":
					colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.Accent1;
					break;
				case "IDC_Effect2":
					colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.Accent2;
					break;
				case "IDC_Effect3":
					colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.Accent3;
					break;
				case "IDC_Effect4":
					colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.Accent4;
					break;
				case "IDC_Effect5":
					colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.Accent5;
					break;
				default:
					return;
			}

			ColorInfo colorInfo = new ColorInfo(colorSchemeStyle);
			TalretecParameterSet theme = uiHelper.GetParameterSet(HslAppModule.ParameterType.Theme, -1, -1);
			if (theme != null)
			{
				ColorScheme colorScheme = theme.ToColorScheme();
				colorInfo.ColorSchemeRef = colorScheme;
				theme.Dispose();
				theme = null;
			}


			colorButton.ColorInfo = colorInfo;
			// Must run after ColorInfo is assigned, because the check compares the button's new
			// ColorInfo with GetColorInfo.
			this.OnCheckedColorButton(colorButton);
		}

		/// <summary>
		/// Clears IsChecked first, so every early return leaves the button unchecked. The button is
		/// checked only when its Argb equals the Argb of the color returned by GetColorInfo.
		/// </summary>
		protected virtual void OnCheckedColorButton(ColorButton colorButton)
		{
			ColorInfo defaultColor = this.GetColorInfo();
			colorButton.IsChecked = false;
			if (defaultColor == null) return;
			if (colorButton == null || colorButton.Id == null) return;
			if (colorButton.ColorInfo == null) return;
			// When the button's ColorInfo has Type 0, the button's scheme reference is copied onto
			// defaultColor before the Argb values are compared.
			if (colorButton.ColorInfo.Type == 0)
			{
				defaultColor.ColorSchemeRef = colorButton.ColorInfo.ColorSchemeRef;
			}

			// 값 비교는 rgb 값으로만 비교
			if (colorButton.ColorInfo.Argb == defaultColor.Argb)
			{
				colorButton.IsChecked = true;
				return;
			}

			// 남은 색은 테마나 커스텀색이니깐 체크 없음
			colorButton.IsChecked = false;
		}

		/// <summary>
		/// Returns null in this base class, so OnCheckedColorButton returns early and the button
		/// stays unchecked unless a subclass overrides this.
		/// </summary>
		protected virtual ColorInfo GetColorInfo()
		{
			return null;
		}
	}

	/// <summary>
	/// 채우기 탭 베이스
	/// </summary>
	class FillTabUpdater : HslUpdater
	{
		/// <summary>
		/// False for the shape fill tab. TextFillTabUpdater sets it to true in its constructor to
		/// switch GetBrushType to the text brush and skip the shape-only tab items.
		/// </summary>
		protected bool isTextTab = false;
		/// <summary>
		/// The result is used directly as a tab page index, and -1 means no page. OnUpdate calls
		/// this only after checking that the current frame exists.
		/// </summary>
		protected virtual int GetBrushType()
		{
			HslUIHelper uiHelper = HslApp.Instance.Current.GetUIHelper();
			if (isTextTab == false)
				return uiHelper.GetBrushType();
			else
				return uiHelper.GetTextBrushType(false);
		}

		/// <summary>
		/// Selects the fill tab page that matches the current brush type. With four pages, a brush
		/// type of 2 makes the third page visible and selects it. A type of -1, or of 4 or more,
		/// clears the selection instead.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null) return;

			Tab tab = widget as Tab;
			if (tab == null) return;

			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return;
			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null) return;

			int index = this.GetBrushType();
			if (index == -1)
			{
				tab.SelectedIndex = -1;
				return;
			}

			if (tab.Children.Count <= index)
			{
				tab.SelectedIndex = -1;
				return;
			}
			// The chosen page is forced visible before it is selected; other pages keep their
			// visibility.
			tab.Children[index].Visibility = AttrType.Visibility.Visible;

			if (isTextTab == false)
			{
				// For shape fills only, the automatic color page is shown only while
				// GetSelectedChartForm returns something other than -1. The slide background page
				// is shown only when IsEnableBackgroundBrush allows it. Either page is skipped if
				// it is not found.
				TabItem automaticItem = tab.Find("IDC_AutoColorTabItem", false) as TabItem;
				TabItem backgroundItem = tab.Find("IDC_SlideBackgroundTabItem", false) as TabItem;

				int selectedChartForm = uiHelper.GetSelectedChartForm();
				if (automaticItem != null)
				{
					automaticItem.Visibility = selectedChartForm == -1 ? AttrType.Visibility.Collapsed : AttrType.Visibility.Visible;
				}
				if (backgroundItem != null)
				{
					backgroundItem.Visibility = HslEnableUtilHelper.IsEnableBackgroundBrush(hslFrame.FrameProxy) == false ? AttrType.Visibility.Collapsed : AttrType.Visibility.Visible;
				}

			}


			// Set last, after all visibility changes, so the selected page is one whose visibility
			// has already been settled.
			tab.SelectedIndex = index;
		}
	}


	/// <summary>
	/// 색 업데이트
	/// </summary>
	class BrushUpdater : HslUpdater
	{
		/// <summary>
		/// Chooses how SetRecentBrush records the brush: true passes the brush set itself, false
		/// uses the overload without a set.
		/// </summary>
		protected bool isTextTab = false;
		/// <summary>
		/// Source of the brush set for every derived brush updater. Here it is the current frame's
		/// brush set, or null when there is no frame; subclasses may override it.
		/// </summary>
		protected virtual TalretecParameterSet GetParameterSet()
		{
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return null;

			return hslFrame.PropertyCache.GetBrushSet(false);
		}

		/// <summary>
		/// Does nothing without a frame or UI helper. Otherwise it calls SetRecentBrush with the
		/// brush set when isTextTab is true, and the overload without a set when it is false.
		/// </summary>
		protected virtual void SetRecentBrush(TalretecParameterSet brushSet)
		{
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return;

			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null) return;

			if (isTextTab)
			{
				uiHelper.SetRecentBrush(brushSet, false);
				brushSet = null;
			}
			else
			{
				uiHelper.SetRecentBrush(false);
			}

		}
	}

	/// <summary>
	/// text color fill tab
	/// </summary>
	internal class TextFillTabUpdater : FillTabUpdater
	{
		/// <summary>
		/// Setting isTextTab here makes GetBrushType use GetTextBrushType and makes OnUpdate skip
		/// the automatic and background page handling.
		/// </summary>
		public TextFillTabUpdater()
			: base()
		{
			this.isTextTab = true;
		}

		/// <summary>
		/// Adds to the base check: the text fill tab is disabled whenever there is no current frame
		/// or pictures are selected.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			if (base.OnIsEnabled() == false) return false;
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return false;

			if (HslEnableUtilHelper.IsSelectedPictures(hslFrame.FrameProxy) == true)
			{
				return false;
			}

			return true;
		}
	}

	/// <summary>
	/// shape color
	/// </summary>
	class SolidBrushUpdater : BrushUpdater
	{
		/// <summary>
		/// Handles two widget kinds from the same BrushData set. A number editor gets the brush
		/// alpha as a percentage, so an Alpha of 0.25 shows as 25, and it is marked don't care when
		/// Alpha is missing. A ColorButton gets the themed ColorInfo.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null) return;
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return;
			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null) return;
			TalretecParameterSet brushSet = this.GetParameterSet();
			if (brushSet == null) return;
			if (brushSet.ItemExist(ParameterId.BrushData) == false)
			{
				brushSet = null;
				return;
			}

			TalretecParameterSet dataSet = brushSet.GetItemSet(ParameterId.BrushData);
			if (dataSet == null)
			{
				brushSet = null;
				return;
			}

			if (widget is ITalretecNumberEditable)
			{
				ITalretecNumberEditable talretecNumberEditable = widget as ITalretecNumberEditable;
				if (talretecNumberEditable != null)
				{
					float value = 0;
					if (dataSet.ItemExist(ParameterId.Alpha))
					{
						value = dataSet.GetFloat(ParameterId.Alpha) * 100;
						talretecNumberEditable.Value = Convert.ToDouble(value);
					}
					else
					{
						talretecNumberEditable.IsDontCare = true;
					}
				}
			}
			else if (!(widget is ColorPicker) && widget is ColorButton)
			{
				ColorButton colorButton = widget as ColorButton;
				ColorInfo colorInfo = null;
				if (dataSet.ItemExist(ParameterId.ColorInfo))
				{
					TalretecParameterSet colorSet = dataSet.GetItemSet(ParameterId.ColorInfo);
					colorInfo = colorSet.ToColorInfo();
					if (colorInfo != null)
					{
						TalretecParameterSet theme = uiHelper.GetParameterSet(ParameterType.Theme, -1, -1);
						ColorScheme colorScheme = null;
						if (theme != null)
						{
							colorScheme = theme.ToColorScheme();
							colorInfo.ColorSchemeRef = colorScheme;
							theme.Dispose();
							theme = null;
						}

					}

					// The recent brush is recorded only when this button is visible, so hidden
					// copies of the control do not also record it.
					if (widget.Visibility == AttrType.Visibility.Visible)
					{
						// 최근색상 설정
						this.SetRecentBrush(brushSet);
					}

					colorSet.Dispose();
				}
				// Assigned even when no ColorInfo item existed, in which case the button is set to
				// null.
				colorButton.IsEventLock = true;
				colorButton.ColorInfo = colorInfo;
				colorButton.IsEventLock = false;
			}

			dataSet.Dispose();
			dataSet = null;
			brushSet = null;
		}
	}

	/// <summary>
	///  GradientBrushAngle
	/// </summary>
	class GradientBrushAngleUpdater : BrushUpdater
	{
		/// <summary>
		/// Item ids used to read this class's brush data set: the data set itself, its tile type
		/// and its orientation.
		/// </summary>
		private const int BrushDataId = 40964;
		private const int TileTypeId = 40961;
		private const int OrientationId = 40962;

		/// <summary>
		/// The angle spin is meaningful only for tile type 0, where it shows the orientation value
		/// or don't care if that value is missing. A missing tile type counts as -1 and, like any
		/// other type, disables the spin and marks it don't care. The tile type 0 branch leaves
		/// IsEnabled unchanged.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null) return;
			TalretecParameterSet brushSet = this.GetParameterSet();
			if (brushSet == null) return;
			if (brushSet.ItemExist(BrushDataId) == false)
			{
				brushSet = null;
				return;
			}

			TalretecParameterSet dataSet = brushSet.GetItemSet(BrushDataId);
			if (dataSet == null)
			{
				brushSet = null;
				return;
			}

			Spin spin = widget as Spin;
			if (spin == null)
			{
				dataSet.Dispose();
				dataSet = null;
				brushSet = null;
				return;
			}
			int tileType;

			if (dataSet.ItemExist(TileTypeId))
			{
				tileType = dataSet.GetInt(TileTypeId);
			}
			else
			{
				tileType = -1;
			}
			if (tileType < 0)
			{
				spin.IsDontCare = true;
				spin.IsEnabled = false;
			}
			else if (spin != null && tileType == 0)
			{
				if (dataSet.ItemExist(OrientationId))
				{
					spin.Value = dataSet.GetFloat(OrientationId);
				}
				else
				{
					spin.IsDontCare = true;
				}
			}
			else
			{
				spin.IsDontCare = true;
				spin.IsEnabled = false;
			}

			dataSet.Dispose();
			dataSet = null;
			brushSet = null;

		}
	}

	/// <summary>
	///  GradientBrushRotateWithShape 
	/// </summary>
	class GradientBrushRotateWithShapeUpdater : BrushUpdater
	{
		/// <summary>
		/// Item ids used to read the brush data set, its tile type and its rotate-with-object
		/// value.
		/// </summary>
		private const int BrushDataId = 40964;
		private const int TileTypeId = 40961;
		private const int RotateWithObjectId = 40967;

		/// <summary>
		/// A missing tile type counts as 0. Tile type 3 disables the check box. Any other type
		/// checks it when the rotate-with-object value is 1 and unchecks it for any other value.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;
			TalretecParameterSet brushSet = this.GetParameterSet();
			if (brushSet == null)
				return;
			if (brushSet.ItemExist(BrushDataId) == false)
			{
				brushSet = null;
				return;
			}

			TalretecParameterSet dataSet = brushSet.GetItemSet(BrushDataId);
			if (dataSet == null)
			{
				brushSet = null;
				return;
			}
			int tileType = 0;
			if (dataSet.ItemExist(TileTypeId))
				tileType = dataSet.GetInt(TileTypeId);

			if (widget is Check)
			{
				Check check = widget as Check;
				if (check != null)
				{
					if (tileType == 3)
						check.IsEnabled = false;
					else
					{
						int flip = dataSet.GetInt(RotateWithObjectId);
						check.IsChecked = flip == 1 ? true : false;
						check.IsEnabled = true;
					}
				}
			}
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null)
				return;
			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null)
				return;
			// For tile types other than 3, this replaces the IsEnabled = true set above: the check
			// stays enabled only while GetSelectedChartForm returns -1. It is skipped if there is
			// no frame or UI helper.
			if (tileType != 3) (widget as Check).IsEnabled = uiHelper.GetSelectedChartForm() == -1;
			dataSet.Dispose();
			dataSet = null;
			brushSet = null;
		}
	}

	/// <summary>
	///  GradientBrushUpdater
	/// </summary>
	class GradientBrushUpdater : BrushUpdater
	{
		/// <summary>
		/// Item ids for the brush data set, its list of gradient stops, and each stop's position,
		/// alpha and color info.
		/// </summary>
		private const int BrushDataId = 40964;
		private const int LinearColorsId = 40968;
		private const int PositionId = 40963;
		private const int AlphaId = 40962;
		private const int ColorInfoId = 40961;

		/// <summary>
		/// Only disables the widget; it does not set IsDontCare.
		/// </summary>
		private void SetDonCare(Widget widget)
		{
			if (widget == null)
				return;
			widget.IsEnabled = false;
		}

		/// <summary>
		/// Builds one GradientStopData per entry of the stop array, with its position, its alpha
		/// times 100 and its themed color. It loads these into the gradient slider and sets the add
		/// and delete buttons from the stop count. It then fills the stop combo and shows the
		/// selected stop's position, color and transparency in the remaining controls.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null) return;
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return;
			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null) return;
			TalretecParameterSet brushSet = this.GetParameterSet();
			if (brushSet == null) return;
			if (brushSet.ItemExist(BrushDataId) == false)
			{
				brushSet = null;
				return;
			}

			TalretecParameterSet dataSet = brushSet.GetItemSet(BrushDataId);
			if (dataSet == null)
			{
				this.SetDonCare(widget);
				brushSet = null;
				return;
			}
			if (dataSet.ItemExist(LinearColorsId) == false)
			{
				this.SetDonCare(widget);
				dataSet.Dispose();
				dataSet = null;
				brushSet = null;
				return;
			}

			TalretecParameterArray array = dataSet.GetItemArray(LinearColorsId);
			int gradientStopCount = array.GetCount();
			// Sized to the stop count. A slot stays null when its stop's ToColorInfo returns null.
			GradientStopData[] gradientStopData = new GradientStopData[gradientStopCount];

			for (int i = 0; i < gradientStopCount; ++i)
			{
				TalretecParameterSet Gos = array.GetItemSet(i);
				float position = Gos.GetFloat(PositionId);
				// Stored as a percentage, so an alpha of 0.5 becomes 50, matching what the
				// transparency slider and spin receive later.
				float alpha = (Gos.GetFloat(AlphaId) * 100);
				TalretecParameterSet colorInfos = Gos.GetItemSet(ColorInfoId);
				ColorInfo GosColorInfo = colorInfos.ToColorInfo();
				if (GosColorInfo != null)
				{
					// The theme is fetched and disposed again for each stop; the resulting scheme
					// is attached even when it is null.
					TalretecParameterSet theme = uiHelper.GetParameterSet(ParameterType.Theme, -1, -1);
					ColorScheme colorScheme = null;
					if (theme != null)
					{
						colorScheme = theme.ToColorScheme();
						theme.Dispose();
						theme = null;
					}

					GosColorInfo.ColorSchemeRef = colorScheme;
					GradientStopData cloneGradientStopData = new GradientStopData(GosColorInfo, position);
					gradientStopData[i] = cloneGradientStopData;
					gradientStopData[i].Alpha = alpha;
				}
				colorInfos.Dispose();
				Gos.Dispose();
			}

			if (gradientStopData.Length != gradientStopCount)
				return;


			GradationSlider gradient = widget.Find("IDC_GradationSlider") as GradationSlider;
			if (gradient != null)
			{
				gradient.SetGradientStopsData(gradientStopData);
			}

			Button addStop = widget.Find("IDC_GradationAddStop") as Button;
			if (addStop != null)
			{
				// Adding stays possible while the count is below MaxGradientStops. If the maximum
				// were 10, a count of 10 disables the button and a count of 9 enables it.
				if (gradient.MaxGradientStops <= gradientStopCount)
				{
					addStop.IsEnabled = false;
				}
				else
				{
					addStop.IsEnabled = true;
				}
			}

			Button deleteStop = widget.Find("IDC_GradationDeleteStop") as Button;
			if (deleteStop != null)
			{
				// Deleting stays possible only while the count is above MinGradientStops, so the
				// last allowed stops cannot be removed.
				if (gradientStopCount <= gradient.MinGradientStops)
				{
					deleteStop.IsEnabled = false;
				}
				else
				{
					deleteStop.IsEnabled = true;
				}
			}

			int selectedGradientStopIndex = 0;

			Combo GosCombo = widget.Find("IDC_GradationStopsCombo") as Combo;
			if (GosCombo != null)
			{
				// The selected index is read from the slider after its stops were replaced. An
				// index outside 0..count-1 falls back to the first stop.
				selectedGradientStopIndex = gradient.GetSelectedGradientStopIndex();
				string gs = HslApp.StringManager.GetString("IDS_GradientStop");

				GosCombo.Clear();
				for (int i = 0; i < gradientStopCount; ++i)
				{
					// Each entry is labeled with the IDS_GradientStop string and a 1-based number,
					// while its value is the 0-based index. The third stop gets the label text
					// followed by "3" and the value 2.
					GosCombo.Add(new Talretec.Controls.Data(gs + (i + 1), null, i));
				}
				if (selectedGradientStopIndex >= 0 && selectedGradientStopIndex < gradientStopCount)
				{
					GosCombo.SelectedIndex = selectedGradientStopIndex;
				}
				else
				{
					GosCombo.SelectedIndex = 0;
				}
			}
			//Bind
			if (GosCombo.SelectedIndex >= gradientStopCount || GosCombo.SelectedIndex < 0) return;

			Spin position1 = widget.Find("IDC_GradationPosition") as Spin;
			if (position1 != null)
			{
				// Offset is stored as a fraction, so an offset of 0.4 is shown as 40.
				position1.Value = gradientStopData[GosCombo.SelectedIndex].Offset * 100;
			}

			ColorButton colorButton = widget.Find("IDC_GradationStopColor") as ColorButton;
			if (colorButton != null)
			{
				// Builds a new ColorInfo from the stop's color and removes its Alpha effect.
				// Transparency is shown instead by the separate transparency slider and spin
				// below.
				ColorInfo gosColor = new ColorInfo(gradientStopData[GosCombo.SelectedIndex].ColorInfo);
				if (gosColor.ColorEffect != null)
				{
					gosColor.ColorEffect.Remove(Talretec.Controls.Widgets.ColorEffectType.Alpha);
				}
				colorButton.ColorInfo = gosColor;
			}
			ColorPicker gosColorPicker = widget.Find("IDC_GradationStopColorPicker") as ColorPicker;
			if (gosColorPicker != null)
			{
				ColorInfo gosColor = new ColorInfo(gradientStopData[GosCombo.SelectedIndex].ColorInfo);
				if (gosColor.ColorEffect != null)
				{
					gosColor.ColorEffect.Remove(Talretec.Controls.Widgets.ColorEffectType.Alpha);
				}
				gosColorPicker.CurrentColor = gosColor;
			}

			ITalretecNumberEditable gradientStopTransparencySlider = widget.Find("IDC_GradientStopTransparencySlider") as ITalretecNumberEditable;
			if (gradientStopTransparencySlider != null)
			{
				gradientStopTransparencySlider.Value = gradientStopData[GosCombo.SelectedIndex].Alpha;
			}
			ITalretecNumberEditable gradientStopTransparencySpin = widget.Find("IDC_GradientStopTransparencySpin") as ITalretecNumberEditable;
			if (gradientStopTransparencySpin != null)
			{
				gradientStopTransparencySpin.Value = gradientStopData[GosCombo.SelectedIndex].Alpha;
			}

			// brush최근색상 저장
			this.SetRecentBrush(brushSet);

			array.Dispose();
			array = null;
			dataSet.Dispose();
			dataSet = null;
			brushSet = null;
		}
	}

    /// <summary>
    /// 倒角 - 顶端的更新应用类
    /// </summary>
    internal class ShapeBevelTopUpdater : HslUpdater
    {
        /// <summary>
        /// Fills the top bevel width and height controls inside a GroupBox. With no bevel set, the
        /// whole widget is marked don't care and the IDC_BevelTopEffectSubPanel is disabled. With a
        /// set, that sub panel is enabled again. The values are written only if the set's id is
        /// Topbottomset, and each missing item marks its control don't care.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            GroupBox panel = widget as GroupBox;
            if (panel == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            TalretecParameterSet parameter = frame.PropertyCache.GetBevelSet(ParameterType.ParamBevelTop);
            if (parameter == null)
            {
                // Don't care and disabling happen only if the sub panel exists; without it the
                // widget is left as it was.
                if (panel.Find("IDC_BevelTopEffectSubPanel", true) != null)
                {
                    DonCareMaker.Set(widget);
                    (panel.Find("IDC_BevelTopEffectSubPanel", true) as Widget).IsEnabled = false;
                }
                return;
            }
            else
            {
                if (panel.Find("IDC_BevelTopEffectSubPanel", true) != null)
                    (panel.Find("IDC_BevelTopEffectSubPanel", true) as Widget).IsEnabled = true;
                // A set of another kind returns after the sub panel was enabled, leaving the width
                // and height controls with their earlier values.
                if (parameter.GetSetID() != (int)ParameterSetId.Topbottomset)
                {
                    parameter = null;
                    return;
                }
            }

            if (parameter != null)
            {
                //宽度
                Slider widthSlider = panel.Find("IDC_BevelTopWidthSlider", true) as Slider;
                if (widthSlider != null)
                {
                    // The slider and the spin are filled separately from the same item, so both
                    // show the same width or are both don't care.
                    if (parameter.ItemExist((int)ParameterNameId.Width))
                        widthSlider.Value = parameter.GetFloat((int)ParameterNameId.Width);
                    else
                        widthSlider.IsDontCare = true;
                }

                Spin widthSpin = panel.Find("IDC_BevelTopWidthSpin", true) as Spin;
                if (widthSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Width))
                        widthSpin.Value = parameter.GetFloat((int)ParameterNameId.Width);
                    else
                        widthSpin.IsDontCare = true;
                }

                //高度
                Slider heightSlider = panel.Find("IDC_BevelTopHeightSlider", true) as Slider;
                if (heightSlider != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Height))
                        heightSlider.Value = parameter.GetFloat((int)ParameterNameId.Height);
                    else
                        heightSlider.IsDontCare = true;
                }

                Spin heightSpin = panel.Find("IDC_BevelTopHeightSpin", true) as Spin;
                if (heightSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Height))
                        heightSpin.Value = parameter.GetFloat((int)ParameterNameId.Height);
                    else
                        heightSpin.IsDontCare = true;
                }
            }

            parameter = null;
        }
    }

    /// <summary>
    /// 倒角 - 底端的更新应用类
    /// </summary>
    internal class ShapeBevelBottomUpdater : HslUpdater
    {
        /// <summary>
        /// Mirrors the top bevel updater using the bottom bevel set and the IDC_BevelBottom control
        /// ids, with the same order: sub panel first, then set id check, then width and height.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            GroupBox panel = widget as GroupBox;
            if (panel == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            TalretecParameterSet parameter = frame.PropertyCache.GetBevelSet(ParameterType.ParamBevelBottom);
            if (parameter == null)
            {
                if (panel.Find("IDC_BevelBottomEffectSubPanel", true) != null)
                {
                    DonCareMaker.Set(widget);
                    (panel.Find("IDC_BevelBottomEffectSubPanel", true) as Widget).IsEnabled = false;
                }
                return;
            }
            else
            {
                if (panel.Find("IDC_BevelBottomEffectSubPanel", true) != null)
                    (panel.Find("IDC_BevelBottomEffectSubPanel", true) as Widget).IsEnabled = true;
                if (parameter.GetSetID() != (int)ParameterSetId.Topbottomset)
                {
                    parameter = null;
                    return;
                }
            }

            if (parameter != null)
            {
                //宽度
                Slider widthSlider = panel.Find("IDC_BevelBottomWidthSlider", true) as Slider;
                if (widthSlider != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Width))
                        widthSlider.Value = parameter.GetFloat((int)ParameterNameId.Width);
                    else
                        widthSlider.IsDontCare = true;
                }

                Spin widthSpin = panel.Find("IDC_BevelBottomWidthSpin", true) as Spin;
                if (widthSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Width))
                        widthSpin.Value = parameter.GetFloat((int)ParameterNameId.Width);
                    else
                        widthSpin.IsDontCare = true;
                }

                //高度
                Slider heightSlider = panel.Find("IDC_BevelBottomHeightSlider", true) as Slider;
                if (heightSlider != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Height))
                        heightSlider.Value = parameter.GetFloat((int)ParameterNameId.Height);
                    else
                        heightSlider.IsDontCare = true;
                }

                Spin heightSpin = panel.Find("IDC_BevelBottomHeightSpin", true) as Spin;
                if (heightSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Height))
                        heightSpin.Value = parameter.GetFloat((int)ParameterNameId.Height);
                    else
                        heightSpin.IsDontCare = true;
                }
            }

            parameter = null;
        }
    }

    /// <summary>
    /// Enabled only while GetSelectedChartForm returns -1; without a frame or UI helper the state
    /// is left unchanged.
    /// </summary>
    internal class Shape3DDepthUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            widget.IsEnabled = (uiHelper.GetSelectedChartForm() == -1 ? true : false);
        }
    }

    /// <summary>
    /// 3D格式 - 让扶手的更新应用类
    /// </summary>
    internal class ShapeExtrusionHeightUpdater : HslUpdater
    {
        /// <summary>
        /// Item id of the extrusion height within the Sp3D set read by this class.
        /// </summary>
        private const int ExtrusionHeightItemId = 40964;

        /// <summary>
        /// Works on a widget that is either a Slider or a Spin and ignores anything else. It fills
        /// the widget only from a set whose id is Sp3Dset, showing don't care when the height item
        /// is missing.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Slider slider = widget as Slider;
            Spin spin = widget as Spin;
            if (slider == null && spin == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            TalretecParameterSet parameter = frame.PropertyCache.GetSp3DSet(ParameterType.ParamExtrusionHeight);
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Sp3Dset)
            {
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter != null)
            {
                if (slider != null)
                {
                    if (parameter.ItemExist(ExtrusionHeightItemId))
                        slider.Value = parameter.GetFloat(ExtrusionHeightItemId);
                    else
                        slider.IsDontCare = true;
                }

                if (spin != null)
                {
                    if (parameter.ItemExist(ExtrusionHeightItemId))
                        spin.Value = parameter.GetFloat(ExtrusionHeightItemId);
                    else
                        spin.IsDontCare = true;
                }
            }

            parameter = null;
        }
    }

    /// <summary>
    /// 3D格式 - 让扶手颜色的更新应用类
    /// </summary>
    internal class ShapeExtrusionColorUpdater : HslUpdater
    {
        /// <summary>
        /// Reads the extrusion color from the same Sp3D set used for the extrusion height. The
        /// color scheme comes from ParamColorScheme rather than the theme set. If the color item is
        /// missing, the button's ColorInfo is cleared to null.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            ColorButton colorButton = widget as ColorButton;
            if (colorButton == null)
                return;

            HslFrame frame = HslApp.Instance.Current;

            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet parameter = frame.PropertyCache.GetSp3DSet(ParameterType.ParamExtrusionHeight);
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Sp3Dset)
            {
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter != null && colorButton != null)
            {
                //设置颜色
                if (parameter.ItemExist((int)ParameterNameId.ExtrusionColorDestination1))
                {
                    ColorInfo foregroundColorInfo = parameter.GetItemSet((int)ParameterNameId.ExtrusionColorDestination1).ToColorInfo();
                    if (foregroundColorInfo != null)
                    {
                        TalretecParameterSet colorSchemeSet = uiHelper.GetParameterSet(ParameterType.ParamColorScheme);
                        ColorScheme colorScheme = null;
                        if (colorSchemeSet != null)
                        {
                            colorScheme = colorSchemeSet.ToColorScheme();
                            colorSchemeSet.Dispose();
                        }
                        foregroundColorInfo.ColorSchemeRef = colorScheme;
                    }
                    colorButton.ColorInfo = foregroundColorInfo;
                }
                else
                    colorButton.ColorInfo = null;
            }

            parameter = null;
        }
    }

    /// <summary>
    /// 3D格式 - 材质的更新应用类
    /// </summary>
    internal class Shape3DMaterialUpdater : HslUpdater
    {
        /// <summary>
        /// Enables the material button only when the material Sp3D set is present with the Sp3Dset
        /// id. In every other case it returns and leaves the button as it was.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Button button = widget as Button;
            if (button == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return; 
            
            TalretecParameterSet parameter = frame.PropertyCache.GetSp3DSet(ParameterType.ParamMaterial);
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Sp3Dset)
            {
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter == null)
            {
                DonCareMaker.Set(widget);
                button.IsEnabled = false;
            }
            else
                button.IsEnabled = true;

            parameter = null;
        }
    }

    /// <summary>
    /// 三维格式 - 光源的更新应用类
    /// </summary>
    internal class Shape3DLightUpdater : HslUpdater
    {
        /// <summary>
        /// Enables the lighting button only when the light rig Scene3D set is present with the
        /// Scene3Dset id; otherwise the button is left as it was.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Button button = widget as Button;
            if (button == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return; 
            
            TalretecParameterSet parameter = frame.PropertyCache.GetScene3DSet(ParameterType.ParamLightRig);
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Scene3Dset)
            {
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter == null)
            {
                DonCareMaker.Set(widget);
                button.IsEnabled = false;
            }
            else
                button.IsEnabled = true;

            parameter = null;
        }
    }

    /// <summary>
    /// 三维格式 - 光源角度的更新应用类
    /// </summary>
    internal class ShapeEffect3DLightAngleUpdater : HslUpdater
    {
        /// <summary>
        /// A missing set, or one with another id, resets the angle spin to 0 rather than marking it
        /// don't care. A valid set without the angle item marks it don't care.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Spin angleSpin = widget as Spin;
            if (angleSpin == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return; 
            
            TalretecParameterSet parameter = frame.PropertyCache.GetScene3DSet(ParameterType.ParamLightRigAngle);
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Scene3Dset)
            {
                angleSpin.Value = 0;
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter != null && angleSpin != null)
            {
                if (parameter.ItemExist((int)ParameterNameId.LightRigAngle))
                    angleSpin.Value = parameter.GetFloat((int)ParameterNameId.LightRigAngle);
                else
                    angleSpin.IsDontCare = true;
            }

            parameter = null;

        }
    }

    /// <summary>
    /// 三维格式 - 旋转的更新应用类
    /// </summary>
    internal class Effect3DRotationUpdater : HslUpdater
    {
        /// <summary>
        /// Item id of the shape depth within the Sp3D set read for the depth spin.
        /// </summary>
        private const int ShapeDepthItemId = 40967;

        /// <summary>
        /// Fills the X, Y and Z rotation spins from the Scene3D rotation set, then the depth spin
        /// from the Sp3D depth set. If the rotation set is missing or has another id, the method
        /// returns before the depth spin is touched. Each missing item marks only its own spin as
        /// don't care.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Linear panel = widget as Linear;
            if (panel == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet parameter = frame.PropertyCache.GetScene3DSet(ParameterType.ParamEffect3DRotation);
            if (parameter == null || parameter.GetSetID() != (int)ParameterSetId.Scene3Dset)
            {
                if (parameter != null)
                    parameter = null;
                return;
            }

            if (parameter != null)
            {
                //X
                Spin xSpin = panel.Find("IDC_Effect3DRotationXSpin", true) as Spin;
                if (xSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Effect3DRotationX))
                        xSpin.Value = parameter.GetFloat((int)ParameterNameId.Effect3DRotationX);
                    else
                        xSpin.IsDontCare = true;
                }

                //Y
                Spin ySpin = panel.Find("IDC_Effect3DRotationYSpin", true) as Spin;
                if (ySpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Effect3DRotationY))
                        ySpin.Value = parameter.GetFloat((int)ParameterNameId.Effect3DRotationY);
                    else
                        ySpin.IsDontCare = true;
                }

                //Z
                Spin zSpin = panel.Find("IDC_Effect3DRotationZSpin", true) as Spin;
                if (zSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.Effect3DRotationZ))
                        zSpin.Value = parameter.GetFloat((int)ParameterNameId.Effect3DRotationZ);
                    else
                        zSpin.IsDontCare = true;
                }

                //FOV
                Label fovLabel = panel.Find("IDC_Effect3DRotationFOVLabel", true) as Label;
                Spin fovSpin = panel.Find("IDC_Effect3DRotationFOVSpin", true) as Spin;
                Button fovNarrowButton = panel.Find("IDC_Effect3DRotationFOVNarrowButton", true) as Button;
                Button fovWideButton = panel.Find("IDC_Effect3DRotationFOVWideButton", true) as Button;

                //先暂时不管，因为隐藏掉了
                fovLabel.Visibility = AttrType.Visibility.Collapsed;
                // All four FOV controls are collapsed on every update, regardless of the camera
                // type.
                fovSpin.Visibility = AttrType.Visibility.Collapsed;
                fovNarrowButton.Visibility = AttrType.Visibility.Collapsed;
                fovWideButton.Visibility = AttrType.Visibility.Collapsed;
                if (fovSpin.Visibility != AttrType.Visibility.Collapsed && fovSpin != null)
                {
                    if (parameter.ItemExist((int)ParameterNameId.CameraFOV))
                    {
                        if (uiHelper.GetCameraType() == (int)ToolbarCheckID.RightAngleAxonometric)
                        {
                            fovSpin.Value = parameter.GetFloat((int)ParameterNameId.CameraFOV);
                            fovSpin.IsEnabled = true;
                        }
                        else
                        {
                            fovSpin.Value = 0.0f;
                            fovSpin.IsEnabled = false;
                        }
                    }
                    else
                        fovSpin.IsDontCare = true;
                }
            }
            parameter = null;

            // Read only after the rotation set passed its checks. A missing depth set, or one with
            // another id, leaves the depth spin unchanged.
            TalretecParameterSet parameter2 = frame.PropertyCache.GetSp3DSet(ParameterType.ParamEffect3DDepth);
            if (parameter2 == null || parameter2.GetSetID() != (int)ParameterSetId.Sp3Dset)
            {
                if (parameter2 != null)
                    parameter2 = null;
                return;
            }

            if (parameter2 != null)
            {
                Spin depthSpin = panel.Find("IDC_Effect3DRotationShapeDepthSpin", true) as Spin;
                if (depthSpin != null)
                {
                    if (parameter2.ItemExist(ShapeDepthItemId))
                        depthSpin.Value = parameter2.GetFloat(ShapeDepthItemId);
                    else
                        depthSpin.IsDontCare = true;
                }
            }

            parameter = null;
            parameter2 = null;
        }
    }

    //文本区域垂直平铺的方式
    internal class FlatTextUpdater : HslCheckableUpdater
    {
    }

    //重置三维效果的更新应用类
    internal class ResetShape3DEffectUpdater : HslUpdater
    {
        /// <summary>
        /// Marks the reset button don't care and disables it when IsEmptyShape3DSet reports no 3D
        /// settings, and enables it otherwise.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Button button = widget as Button;
            if (button == null)
                return;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return;

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            if (uiHelper.IsEmptyShape3DSet())
            {
                DonCareMaker.Set(widget);
                button.IsEnabled = false;
                return;
            }

            button.IsEnabled = true;
        }
    }
}
