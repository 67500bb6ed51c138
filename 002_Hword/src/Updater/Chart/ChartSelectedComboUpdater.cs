/*
 * Rebuilds a combo listing the chart's formattable parts and selects the part that the active
 * frame's marker reports. OnUpdate clears the combo and adds one entry per pair from the helper's
 * GetChartFormsIndex. Each entry is labelled by GetChartFormString and carries the pair's key as
 * item data. It then scans that data for the marker's selected id. GetChartFormString maps each
 * named ChartFormIndex value to one localized string, and maps numeric ranges to format strings
 * filled with the pair's text or with a number derived from the index.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwordDefine;

namespace Hword.Updater.Chart
{
	internal class ChartSelectedComboUpdater : HwordUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (null == widget)
			{
				return;
			}
			var cb = widget as Combo;
			if (null == cb)
			{
				return;
			}
			var frame = HwordFrameManager.Instance.ActiveFrame;
			if (null == frame)
			{
				return;
			}
			var helper = frame.FrameProxy.GetUIHelper();
			if (null == helper)
			{
				return;
			}
			// The combo is cleared only after a frame and helper are found, so without them the
			// previous entries remain.
			cb.Clear();
			int id = frame.Marker.GetSelectedChartForm();
			var indexes = helper.GetChartFormsIndex();
			// Entries follow the enumeration order of the returned pairs, so combo positions need
			// not match the numeric keys that the loop below compares against.
			foreach (var pair in indexes)
			{
				cb.Add(new Data(GetChartFormString(pair.Key, pair.Value), null, pair.Key));
			}
			// Selects the first item whose data equals the marker's id and stops there. If nothing
			// matches, SelectedIndex is not assigned here.
			for (int i = 0; i < cb.Count; i++)
			{
				// The cast relies on every item's data being the int key added above.
				int value = (int)cb.GetItemData(i);
				if (id == value)
				{
					cb.SelectedIndex = i;
					return;
				}
			}
		}

			/// <summary>
			/// Builds the display label for one form index. The switch tests named enum values
			/// first. Anything else falls to default, where ranges are tested in ascending order
			/// and each picks its own format string. A value matching no case and no range leaves
			/// the result null.
			/// </summary>
			private string GetChartFormString(int formIndex, string formString)
			{
				string result = null;
				ChartFormIndex type = (ChartFormIndex)formIndex;
				switch (type)
				{
				case ChartFormIndex.eTitle:
					// Each named case looks up a single resource key, and formString is ignored
					// for all of them.
					result = HwordApp.StringManager.GetString("IDS_ChartTitle");
					break;
				case ChartFormIndex.eLegend:
					result = HwordApp.StringManager.GetString("IDS_ChartLegend");
					break;
				case ChartFormIndex.eArea:
					result = HwordApp.StringManager.GetString("IDS_ChartArea");
					break;
				case ChartFormIndex.ePanel:
					result = HwordApp.StringManager.GetString("IDS_PlotArea");
					break;
				case ChartFormIndex.eTable:
					result = HwordApp.StringManager.GetString("IDS_ChartDataTable");
					break;
				case ChartFormIndex.eFloor:
					result = HwordApp.StringManager.GetString("IDS_Floor");
					break;
				case ChartFormIndex.eSideWall:
					result = HwordApp.StringManager.GetString("IDS_SideWall");
					break;
				case ChartFormIndex.eBackWall:
					result = HwordApp.StringManager.GetString("IDS_BackWall");
					break;
				case ChartFormIndex.eWalls:
					result = HwordApp.StringManager.GetString("IDS_Walls");
					break;
				case ChartFormIndex.ePrimaryCateogryAxis:
					result = HwordApp.StringManager.GetString("IDS_CategoryAxis");
					break;
				case ChartFormIndex.ePrimaryCateogryAxisTitle:
					result = HwordApp.StringManager.GetString("IDS_CategoryAxisTitle");
					break;
				case ChartFormIndex.ePrimaryCateogryAxisMajorGridLine:
					result = HwordApp.StringManager.GetString("IDS_CategoryAxisMajorGridline");
					break;
				case ChartFormIndex.ePrimaryCateogryAxisMinorGridLine:
					result = HwordApp.StringManager.GetString("IDS_CategoryAxisMinorGridline");
					break;
				case ChartFormIndex.ePrimaryValueAxis:
					result = HwordApp.StringManager.GetString("IDS_ValueAxis");
					break;
				case ChartFormIndex.ePrimaryValueAxisTitle:
					result = HwordApp.StringManager.GetString("IDS_ValueAxisTitle");
					break;
				case ChartFormIndex.ePrimaryValueAxisMajorGridLine:
					result = HwordApp.StringManager.GetString("IDS_ValueAxisMajorGridline");
					break;
				case ChartFormIndex.ePrimaryValueAxisMinorGridLine:
					result = HwordApp.StringManager.GetString("IDS_ValueAxisMinorGirdline");
					break;
				case ChartFormIndex.ePrimaryValueAxisDisplayUnit:
					result = HwordApp.StringManager.GetString("IDS_DisplayUnitLabel");
					break;
				case ChartFormIndex.eSecondaryCategoryAxis:
					result = HwordApp.StringManager.GetString("IDS_SecondaryCategoryAxis");
					break;
				case ChartFormIndex.eSecondaryCategoryAxisTitle:
					result = HwordApp.StringManager.GetString("IDS_SecondaryCategoryAxisTitle");
					break;
				case ChartFormIndex.eSecondaryCategoryAxisMajorGridLine:
					result = HwordApp.StringManager.GetString("IDS_SecondaryCategoryAxisMajorGridline");
					break;
				case ChartFormIndex.eSecondaryCategoryAxisMinorGridLine:
					result = HwordApp.StringManager.GetString("IDS_SecondaryCategoryAxisMinorGridline");
					break;
				case ChartFormIndex.eSecondaryValueAxis:
					result = HwordApp.StringManager.GetString("IDS_SecondaryValueAxis");
					break;
				case ChartFormIndex.eSecondaryValueAxisTitle:
					result = HwordApp.StringManager.GetString("IDS_SecondaryValueAxisTitle");
					break;
				case ChartFormIndex.eSecondaryValueAxisMajorGridLine:
					result = HwordApp.StringManager.GetString("IDS_SecondaryValueAxisMajorGridline");
					break;
				case ChartFormIndex.eSecondaryValueAxisMinorGridLine:
					result = HwordApp.StringManager.GetString("IDS_SecondaryValueAxisMinorGridline");
					break;
				case ChartFormIndex.eSecondaryValueAxisDisplayUnit:
					result = HwordApp.StringManager.GetString("IDS_SecondaryDisplayUnit");
					break;
				case ChartFormIndex.eSeriesAxis:
					result = HwordApp.StringManager.GetString("IDS_SeriesAxis");
					break;
				case ChartFormIndex.eSeriesAxisMajorGridLine:
					result = HwordApp.StringManager.GetString("IDS_SeriesAxisMajorGridline");
					break;
				case ChartFormIndex.eSeriesAxisMinorGridLine:
					result = HwordApp.StringManager.GetString("IDS_SeriesAxisMajorGridline");
					break;
				case ChartFormIndex.eSeriesLine:
					result = HwordApp.StringManager.GetFormatString("IDS_LineType_SeriesLine");
					break;
				default:
					// From 100 up to 359, the pair's text fills IDS_ChartSeries; the index itself
					// is not shown.
					if ((int)type >= 100 && (int)type < 360)
					{
						result = string.Format(HwordApp.StringManager.GetFormatString("IDS_ChartSeries"), formString);
					}
					else if ((int)type >= 400 && (int)type < 440)
					{
						// Values from 400 to 439 are numbered from 1 by their offset: type 405
						// gives index 5, which is shown as 6.
						int index = (int)type - 400;
						result = string.Format(HwordApp.StringManager.GetFormatString("IDS_UpBarIndex"), index + 1);
					}
					else if ((int)type >= 440 && (int)type < 480)
					{
						// The same offset scheme applies from 440: type 440 is shown as 1 and type
						// 479 as 40.
						int index = (int)type - 440;
						result = string.Format(HwordApp.StringManager.GetFormatString("IDS_DownBarIndex"), index + 1);
					}
					else if ((int)type >= 480 && (int)type < 520)
					{
						// The offset scheme again applies from 480: type 482 is shown as 3.
						int index = (int)type - 480;
						result = string.Format(HwordApp.StringManager.GetFormatString("IDS_LineType_DropLineIndex"), index + 1);
					}
					else if ((int)type >= 520 && (int)type < 1000)
					{
						// This range runs to 999, so the shown number can go well past 40: type
						// 999 is shown as 480.
						int index = (int)type - 520;
						result = string.Format(HwordApp.StringManager.GetFormatString("IDS_LineType_HightLowLineIndex"), index + 1);
					}
					else if ((int)type >= 1000 && (int)type < 10000)
					{
						// From 1000 up to 9999, only the pair's text is inserted, with no number.
						result = string.Format(HwordApp.StringManager.GetFormatString("IDS_ChartDataLabelSeries"), formString);
					}
					else if ((int)type >= 10000 && (int)type < 36000)
					{
						// Here the number is the last two decimal digits, not an offset from the
						// range start: type 10203 gives 3, shown as 4, next to formString.
						int index = ((int)type % 100);
						result = string.Format(HwordApp.StringManager.GetFormatString("IDS_ChartTrendlineSeries"), formString, index + 1);
					}
					else if ((int)type >= 36000 && (int)type < 36260)
					{
						// 36000 to 36259 and 36260 to 39999 use two different format strings, each
						// filled only with formString.
						result = string.Format(HwordApp.StringManager.GetFormatString("IDS_ErrorBarDirY"), formString);
					}
					else if ((int)type >= 36260 && (int)type < 40000)
					{
						result = string.Format(HwordApp.StringManager.GetFormatString("IDS_ErrorBarDirX"), formString);
					}
					else if ((int)type >= 40000 && (int)type < 75700)
					{
						// As in the 10000 range, only the last two digits count: type 40017 gives
						// 17 and is shown as 18.
						int index = ((int)type % 100);
						result = string.Format(HwordApp.StringManager.GetFormatString("IDS_ChartTrendlineLabelSeries"), formString, index + 1);
					}
					break;
			}
			return result;
		}
	}
}
