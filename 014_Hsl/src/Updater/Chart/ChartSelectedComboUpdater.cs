/*
 * Rebuilds a combo box of the chart forms reported by the current frame's helper, then selects the
 * entry whose item data equals the helper's selected form index. GetChartFormString turns each
 * form index into display text. Indices 0 to 29 and 360 are fixed chart parts with localized
 * strings. Ranges from 100 upward fill format strings with the helper's name for the form or a
 * one-based ordinal. The combo is cleared on every update, and an index outside every case gets a
 * null label.
 */
using System.Collections.Generic;
using System.Text;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HslAppModule;
using System.Windows;

namespace Hsl.Updater.Chart
{
    class ChartSelectedComboUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;
            Combo combo = widget as Combo;
            if (combo == null) return;

            HslFrame frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return;
            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            // Clearing before refilling keeps repeated updates from duplicating entries. An empty
            // dictionary leaves the combo empty.
            combo.Clear();
            // Keys are form indices and values are the names passed to the format strings. Entries
            // are added in the dictionary's enumeration order.
            Dictionary<int, string> oDlgFormsIndex = uiHelper.GetChartFormsIndex();
            if (oDlgFormsIndex.Count > 0)
            {
                foreach (KeyValuePair<int, string> kv in oDlgFormsIndex)
                {
                    // The form index is stored as item data, which the loop below compares with
                    // the selected form.
                    combo.Add(new Data(GetChartFormString(kv.Key, kv.Value), null, kv.Key));
                }
            }

            // A result of -1, or an index not among the keys, matches no entry, so this loop sets
            // no selection.
            int select = uiHelper.GetSelectedChartForm();
            for (int i = 0; i < combo.Count; i++)
            {
                // The cast relies on item data being a boxed int, which every entry added above
                // is.
                int itemdata = (int)combo.GetItemData(i);

                if (select == itemdata)
                {
                    combo.SelectedIndex = i;
                    // Stops at the first match. Dictionary keys are unique, so there is at most
                    // one.
                    break;
                }
            }
        }

        /// <summary>
        /// Maps a form index to display text. Fixed cases call GetString with false; ranged cases
        /// call GetFormatString with ContainerType.None and then string.Format. formString is used
        /// only by the series, data-label, trendline, trendline-label and error-bar ranges.
        /// Negative indices, 30 to 99, 361 to 399 and 75700 upward match nothing and return null.
        /// </summary>
        private string GetChartFormString(int formIndex, string formString)
        {
            string resultString = null;
            switch (formIndex)
            {
                // Cases 0 to 29 ignore formString and return a plain localized string.
                case 0:
                    resultString = HslApp.StringManager.GetString("IDS_ChartTitle", false);
                    break;
                case 1:
                    resultString = HslApp.StringManager.GetString("IDS_ChartLegend", false);
                    break;
                case 2:
                    resultString = HslApp.StringManager.GetString("IDS_ChartArea", false);
                    break;
                case 3:
                    resultString = HslApp.StringManager.GetString("IDS_PlotArea", false);
                    break;
                case 4:
                    resultString = HslApp.StringManager.GetString("IDS_ChartDataTable", false);
                    break;
                case 5:
                    resultString = HslApp.StringManager.GetString("IDS_Floor", false);
                    break;
                case 6:
                    resultString = HslApp.StringManager.GetString("IDS_SideWall", false);
                    break;
                case 7:
                    resultString = HslApp.StringManager.GetString("IDS_BackWall", false);
                    break;
                case 8:
                    resultString = HslApp.StringManager.GetString("IDS_Walls", false);
                    break;
                case 9:
                    resultString = HslApp.StringManager.GetString("IDS_CategoryAxis", false);
                    break;
                case 10:
                    resultString = HslApp.StringManager.GetString("IDS_CategoryAxisTitle", false);
                    break;
                case 11:
                    resultString = HslApp.StringManager.GetString("IDS_CategoryAxisMajorGridline", false);
                    break;
                case 12:
                    resultString = HslApp.StringManager.GetString("IDS_CategoryAxisMinorGridline", false);
                    break;
                case 13:
                    resultString = HslApp.StringManager.GetString("IDS_ValueAxis", false);
                    break;
                case 14:
                    resultString = HslApp.StringManager.GetString("IDS_ValueAxisTitle", false);
                    break;
                case 15:
                    resultString = HslApp.StringManager.GetString("IDS_ValueAxisMajorGridline", false);
                    break;
                case 16:
                    resultString = HslApp.StringManager.GetString("IDS_ValueAxisMinorGirdline", false);
                    break;
                case 17:
                    resultString = HslApp.StringManager.GetString("IDS_DisplayUnitLabel", false);
                    break;
                case 18:
                    resultString = HslApp.StringManager.GetString("IDS_SecondaryCategoryAxis", false);
                    break;
                case 19:
                    resultString = HslApp.StringManager.GetString("IDS_SecondaryCategoryAxisTitle", false);
                    break;
                case 20:
                    resultString = HslApp.StringManager.GetString("IDS_SecondaryCategoryAxisMajorGridline", false);
                    break;
                case 21:
                    resultString = HslApp.StringManager.GetString("IDS_SecondaryCategoryAxisMinorGridline", false);
                    break;
                case 22:
                    resultString = HslApp.StringManager.GetString("IDS_SecondaryValueAxis", false);
                    break;
                case 23:
                    resultString = HslApp.StringManager.GetString("IDS_SecondaryValueAxisTitle", false);
                    break;
                case 24:
                    resultString = HslApp.StringManager.GetString("IDS_SecondaryValueAxisMajorGridline", false);
                    break;
                case 25:
                    resultString = HslApp.StringManager.GetString("IDS_SecondaryValueAxisMinorGridline", false);
                    break;
                case 26:
                    resultString = HslApp.StringManager.GetString("IDS_SecondaryDisplayUnit", false);
                    break;
                case 27:
                    resultString = HslApp.StringManager.GetString("IDS_SeriesAxis", false);
                    break;
                case 28:
                    resultString = HslApp.StringManager.GetString("IDS_SeriesAxisMajorGridline", false);
                    break;
                // 29 looks up the same resource key as 28, so both show the same text.
                case 29:
                    resultString = HslApp.StringManager.GetString("IDS_SeriesAxisMajorGridline", false);
                    break;
                // 360 sits just past the series range of 100 to 359 and has its own fixed text.
                case 360:
                    resultString = HslApp.StringManager.GetFormatString("IDS_LineType_SeriesLine", ContainerType.None);
                    break;
                default:
                    // Series forms from 100 to 359 show the helper-supplied name through
                    // IDS_ChartSeries.
                    if (formIndex >= 100 && formIndex < 360)
                    {
                        resultString = string.Format(HslApp.StringManager.GetFormatString("IDS_ChartSeries", ContainerType.None), formString);
                    }
                    else if (formIndex >= 400 && formIndex < 440)
                    {
                        // Converts to a one-based ordinal: 400 shows 1 and 439 shows 40.
                        int upBarIndex = formIndex - 400;
                        resultString = string.Format(HslApp.StringManager.GetFormatString("IDS_UpBarIndex", ContainerType.None), upBarIndex + 1);
                    }
                    else if (formIndex >= 440 && formIndex < 480)
                    {
                        // Uses the same offset scheme from 440, so 445 shows 6.
                        int downBarIndex = formIndex - 440;
                        resultString = string.Format(HslApp.StringManager.GetFormatString("IDS_DownBarIndex", ContainerType.None), downBarIndex + 1);
                    }
                    else if (formIndex >= 480 && formIndex < 520)
                    {
                        // Drop lines start at 480: 480 shows 1 and 519 shows 40.
                        int dropLineBase = formIndex - 480;
                        resultString = string.Format(HslApp.StringManager.GetFormatString("IDS_LineType_DropLineIndex", ContainerType.None), dropLineBase + 1);
                    }
                    else if (formIndex >= 520 && formIndex < 1000)
                    {
                        // High-low lines cover the whole of 520 to 999, so 523 shows 4 and 999
                        // shows 480.
                        int hightLowLineBase = formIndex - 520;
                        resultString = string.Format(HslApp.StringManager.GetFormatString("IDS_LineType_HightLowLineIndex", ContainerType.None), hightLowLineBase + 1);
                    }
                    else if (formIndex >= 1000 && formIndex < 10000)
                    {
                        // Data-label forms from 1000 to 9999 show the name only, with no ordinal.
                        resultString = string.Format(HslApp.StringManager.GetFormatString("IDS_ChartDataLabelSeries", ContainerType.None), formString);
                    }
                    else if (formIndex >= 10000 && formIndex < 36000)
                    {
                        // The trendline ordinal uses only the last two decimal digits. For
                        // example, 12345 gives 45, shown as 46, next to the name from formString.
                        int trendlineIndex = formIndex % 100;
                        resultString = string.Format(HslApp.StringManager.GetFormatString("IDS_ChartTrendlineSeries", ContainerType.None), formString, trendlineIndex + 1);
                    }
                    else if (formIndex >= 36000 && formIndex < 36260)
                    {
                        // Y error bars span 36000 to 36259, and X error bars (below) span 36260 to
                        // 39999. Both show only the name.
                        resultString = string.Format(HslApp.StringManager.GetFormatString("IDS_ErrorBarDirY", ContainerType.None), formString);
                    }
                    else if (formIndex >= 36260 && formIndex < 40000)
                    {
                        resultString = string.Format(HslApp.StringManager.GetFormatString("IDS_ErrorBarDirX", ContainerType.None), formString);
                    }
                    else if (formIndex >= 40000 && formIndex < 75700)
                    {
                        // Trendline labels reuse the modulo-100 ordinal: 40203 gives 3, shown as
                        // 4.
                        int trendlineIndex = formIndex % 100;
                        resultString = string.Format(HslApp.StringManager.GetFormatString("IDS_ChartTrendlineLabelSeries", ContainerType.None), formString, trendlineIndex + 1);
                    }
                    // An index in none of these ranges leaves resultString null.
                    break;
            }
            return resultString;
        }
    }
}
