using System;
using System.Windows;
using Talretec.Office.View;
using Talretec.Office.Util;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.GenesisFramework;
using TalretecParameterSetModule;
using HslAppModule;
using TalretecOfficeModule.Util.uiaction;
using Talretec.Office.Shape;
using System.Collections.Generic;
using Talretec.Office.Controller;

using TalretecCore.TraceModule;

namespace Hsl.Updater.Shape
{
	/// <summary>
	/// 원래크기 컨트롤에 텍스트를 변경하고, 기능 활성화 업데이트
	/// </summary>
	class OriginalSizeUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return;
			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null) return;

			// The original-size controls are only enabled when pictures are selected, but the size
			// text is still refreshed from the transformation set below.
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
			// Both dimensions must be present; if either is missing, both fields are cleared so
			// the width and height never come from different sources.
			if (!transSet.ItemExist(Talretec.Office.Shape.ParameterId.OriginalImageWidth) ||
				!transSet.ItemExist(Talretec.Office.Shape.ParameterId.OriginalImageHeight))
			{
				(widget.Find("IDC_OriginalWidth") as ITalretecTextable).Text = string.Empty;
				(widget.Find("IDC_OriginalHeight") as ITalretecTextable).Text = string.Empty;
			}
			else
			{

				// The original size is converted to centimetres using the DPI of the EMU unit and
				// shown with two decimals, for example "3.50 cm".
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
	internal class PageAlignModeUpdater : HslCheckableUpdater
	{
	}

	internal class ObjectAlignModeUpdater : HslCheckableUpdater
	{
		protected override bool OnIsEnabled()
		{
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return false;

			return hslFrame.IsPreEnabledAction(this.ActionId);
		}

		protected override bool IsDisableUpdate()
		{
			return true;
		}
	}
	/// <summary>
	/// IsDisableUpdate returning true marks this updater as one that also runs while disabled; the
	/// enabled state comes only from the frame's pre-enabled check in OnIsEnabled.
	/// </summary>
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
			ColorButton colorButton = widget.Find("IDC_SolideShapeColor") as ColorButton;
			if (colorButton == null) {
				dataSet.Dispose();
				dataSet = null;
				brushSet = null;
				return;
			}
			ColorInfo colorInfo = null;
			if (dataSet.ItemExist(Talretec.Office.Shape.ParameterId.ColorInfo)) {
				TalretecParameterSet colorSet = dataSet.GetItemSet(Talretec.Office.Shape.ParameterId.ColorInfo);
				colorInfo = colorSet.ToColorInfo();
				if (colorInfo != null) {
					// Theme colours hold only a scheme slot, so the current theme's scheme is
					// attached to let the button resolve the actual RGB.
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
			// The event lock stops this programmatic assignment from being treated as a user edit.
			// A null colorInfo clears the button when the brush data has no colour.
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
		protected override void OnUpdate(Widget widget, int flag)
		{
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return;
			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null) return;

			if (widget == null) return;

			ColorButton colorButton = null;
			if (widget is ColorButton)
			{
				colorButton = widget as ColorButton;
			}
			if (colorButton == null || colorButton.Id == null) return;

			Talretec.Controls.Widgets.ColorSchemeStyle colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.Accent1;

			// Only the listed swatch ids are updated; any other button is left untouched.
			switch (colorButton.Id)
			{
				case "IDC_Bright":
					colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.LT1;
					break;
				case "IDC_Dark":
					colorSchemeStyle = Talretec.Controls.Widgets.ColorSchemeStyle.DK1;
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
			this.OnCheckedColorButton(colorButton);
		}

		protected virtual void OnCheckedColorButton(ColorButton colorButton)
		{
			ColorInfo defaultColor = this.GetColorInfo();
			// The check is cleared first so that every early return leaves the button unchecked.
			colorButton.IsChecked = false;
			if (defaultColor == null) return;
			if (colorButton == null || colorButton.Id == null) return;
			if (colorButton.ColorInfo == null) return;
			// For theme-type colours (Type 0), the default colour borrows the button's scheme so
			// that both Argb values resolve against the same theme before they are compared.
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
		/// The base class supplies no default colour, so no button is ever checked unless a
		/// subclass overrides this.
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
		protected bool isTextTab = false;
		protected virtual int GetBrushType()
		{
			// This reads HslApp.Instance.Current without a null check, so it assumes a frame
			// exists when it is called.
			HslUIHelper uiHelper = HslApp.Instance.Current.GetUIHelper();
			if (isTextTab == false)
				return uiHelper.GetBrushType();
			else
				return uiHelper.GetTextBrushType(false);
		}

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

			// A brush type outside the range of tabs clears the selection rather than indexing
			// past the end of Children.
			if (tab.Children.Count <= index)
			{
				tab.SelectedIndex = -1;
				return;
			}
			// The target tab is made visible before it is selected.
			tab.Children[index].Visibility = AttrType.Visibility.VISIBLE;

			if (isTextTab == false)
			{
				TabItem automaticItem = tab.Find("IDC_AutoColorTabItem", false) as TabItem;
				TabItem backgroundItem = tab.Find("IDC_SlideBackgroundTabItem", false) as TabItem;

				int selectedChartForm = uiHelper.GetSelectedChartForm();
				if (automaticItem != null)
				{
					// The automatic-colour tab is only offered when a chart form is selected
					// (anything other than -1).
					automaticItem.Visibility = selectedChartForm == -1 ? AttrType.Visibility.GONE : AttrType.Visibility.VISIBLE;
				}
				if (backgroundItem != null)
				{
					backgroundItem.Visibility = HslEnableUtilHelper.IsEnableBackgroundBrush(hslFrame.FrameProxy) == false ? AttrType.Visibility.GONE : AttrType.Visibility.VISIBLE;
				}

			}


			tab.SelectedIndex = index;
		}
	}


	/// <summary>
	/// 색 업데이트
	/// </summary>
	class BrushUpdater : HslUpdater
	{
		protected bool isTextTab = false;
		protected virtual TalretecParameterSet GetParameterSet()
		{
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return null;

			return hslFrame.PropertyCache.GetBrushSet(false);
		}

		protected virtual void SetRecentBrush(TalretecParameterSet brushSet)
		{
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return;

			HslUIHelper uiHelper = hslFrame.GetUIHelper();
			if (uiHelper == null) return;

			// Text brushes pass the brush set explicitly, while shape brushes let the helper
			// record the current brush itself.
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
		public TextFillTabUpdater()
			: base()
		{
			this.isTextTab = true;
		}

		protected override bool OnIsEnabled()
		{
			if (base.OnIsEnabled() == false) return false;
			HslFrame hslFrame = HslApp.Instance.Current;
			if (hslFrame == null) return false;

			// When pictures are selected, text fill does not apply, so the tab is disabled.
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
						// Alpha is stored as a fraction and shown as a percentage, so 0.5 shows as
						// 50. A missing alpha means the selection has mixed values, so the field
						// is marked don't-care.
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

					// The recent colour is only recorded from a visible button, so hidden copies
					// of the control do not add entries.
					if (widget.Visibility == AttrType.Visibility.VISIBLE)
					{
						// 최근색상 설정
						this.SetRecentBrush(brushSet);
					}

					colorSet.Dispose();
				}
				// The event lock stops the assignment from firing a colour-changed event that
				// would write back to the selection.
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
		private const int BrushDataId = 40964;
		private const int TileTypeId = 40961;
		private const int OrientationId = 40962;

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
			// A missing tile type counts as -1. The angle spin is only active for tile type 0; for
			// any other type it is shown as don't-care and disabled.
			if (tileType < 0)
			{
				spin.IsDontCare = true;
				spin.IsEnabled = false;
			}
			else if (spin != null && tileType == 0)
			{
				if (dataSet.ItemExist(OrientationId))
				{
					// Angle applies only when tile type is 0. If the orientation is missing, the
					// spin is marked don't-care but stays enabled.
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
		private const int BrushDataId = 40964;
		private const int TileTypeId = 40961;
		private const int RotateWithObjectId = 40967;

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
					// Tile type 3 disables the check and leaves its checked state as it was. Any
					// other type, including the default of 0 when the item is absent, reads the
					// rotate flag, where 1 means checked.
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
			(widget as Check).IsEnabled = uiHelper.GetSelectedChartForm() == -1;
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
		private const int BrushDataId = 40964;
		private const int LinearColorsId = 40968;
		private const int PositionId = 40963;
		private const int AlphaId = 40962;
		private const int ColorInfoId = 40961;

		private void SetDonCare(Widget widget)
		{
			if (widget == null)
				return;
			widget.IsEnabled = false;
		}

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
			GradientStopData[] gradientStopData = new GradientStopData[gradientStopCount];

			for (int i = 0; i < gradientStopCount; ++i)
			{
				TalretecParameterSet Gos = array.GetItemSet(i);
				float position = Gos.GetFloat(PositionId);
				// Alpha is stored as a fraction and shown as a percentage, so 0.3 becomes 30.
				float alpha = (Gos.GetFloat(AlphaId) * 100);
				TalretecParameterSet colorInfos = Gos.GetItemSet(ColorInfoId);
				ColorInfo GosColorInfo = colorInfos.ToColorInfo();
				if (GosColorInfo != null)
				{
					// The theme is fetched once per stop, so each stop's colour resolves against
					// the current colour scheme.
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

			// The array is created with exactly gradientStopCount slots, so this length check
			// never returns early; slots whose colour info could not be read stay null.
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
				// MaxGradientStops and MinGradientStops are read from the slider found above, so
				// this block and the delete block below rely on IDC_GradationSlider being present
				// whenever the add or delete button is.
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
				// The stop list is rebuilt from scratch on every update, and the slider's selected
				// stop is kept if it is still in range; otherwise the first stop is selected. For
				// example, with 3 stops and a selected index of 4, the combo shows "1".."3" and
				// selects index 0.
				selectedGradientStopIndex = gradient.GetSelectedGradientStopIndex();
				string gs = HslApp.StringManager.GetString("IDS_GradientStop");

				GosCombo.Clear();
				for (int i = 0; i < gradientStopCount; ++i)
				{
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

			// Position is stored as a fraction from 0 to 1 and shown as a percentage, so an offset
			// of 0.25 shows as 25.
			Spin position1 = widget.Find("IDC_GradationPosition") as Spin;
			if (position1 != null)
			{
				position1.Value = gradientStopData[GosCombo.SelectedIndex].Offset * 100;
			}

			ColorButton colorButton = widget.Find("IDC_GradationStopColor") as ColorButton;
			if (colorButton != null)
			{
				// A copy is made so that removing the alpha effect for display does not alter the
				// stop data; transparency is shown separately by the two controls below.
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
}
