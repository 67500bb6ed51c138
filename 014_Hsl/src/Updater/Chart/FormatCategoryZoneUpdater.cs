/*
 * Fills the chart number-format panel for the selected chart element. OnUpdate maps the selected
 * panel type to a NumberFormatManager object type and stores it in objType. It then binds the
 * panel's child controls into the manager's shared control set, reads the format code and link
 * flag through GetFormatCode, and passes them to NumberFormatManager.UpdateControl. The uiHelper
 * and objType fields carry state from OnUpdate into GetFormatCode, so GetFormatCode only works
 * after OnUpdate has assigned both.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using TalretecParameterSetModule;
using HslAppModule;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using List = Talretec.Controls.Widgets.List;

namespace Hsl.Updater.Chart
{
    class FormatCategoryZoneUpdater : HslUpdater
    {
        /// <summary>
        /// Item ids used with the axis and trendline sets. The first selects a nested format set,
        /// and the other two are read from inside that nested set.
        /// </summary>
        private const int NumberFormatItem = 40961;
        private const int NumberFormatCodeItem = 40971;
        private const int NumberFormatLinkItem = 40972;

        HslUIHelper uiHelper;
        /// <summary>
        /// Kept between updates. A panel type that matches no case leaves the value from the
        /// previous update in place.
        /// </summary>
        NumberFormatManager.ObjectType objType;
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null) return;
            HslFrame frm = HslApp.Instance.Current;
            if (frm == null) return;
            uiHelper = frm.GetUIHelper();
            if (uiHelper == null) return;

            // -1 means no chart form is selected, and the panel is left untouched.
            int nType = uiHelper.GetSelectedChartForm();
            if (nType == -1)
                return;
            switch (nType)
            {
                case (int)TalretecChartUIHelper.PanelType.ChartAxisPanel:
                case (int)TalretecChartUIHelper.PanelType.ChartAxisPanel3D:
                    objType = NumberFormatManager.ObjectType.AxisTick;
                    break;
                case (int)TalretecChartUIHelper.PanelType.ChartDataLabelPanel:
                case (int)TalretecChartUIHelper.PanelType.ChartDataLabelPanel3D:
                    objType = NumberFormatManager.ObjectType.DataLabel;
                    break;
                default:
                    // Trendline panel ids fill the half-open range from ChartTrendlinePanel up to,
                    // but not including, ChartErrorBarPanel, so every id in that range maps to
                    // Trendline.
                    if ((nType >= (int)TalretecChartUIHelper.PanelType.ChartTrendlinePanel)&& (nType < (int)TalretecChartUIHelper.PanelType.ChartErrorBarPanel))
                    {
                        objType = NumberFormatManager.ObjectType.Trendline;
                    }
                    break;
            }

            // Must run before the next lines, which read checkFormatLink from the control set that
            // this call fills in.
            InitNumberFormatControlSet(widget as Linear);

            //Set Format Code
            bool bFormatLink = false;
            // Starts false. GetFormatCode leaves it false when it returns early with an empty
            // string.
            string strFormat = GetFormatCode(ref bFormatLink);
            NumberFormatManager.GetControlSet().checkFormatLink.IsChecked = bFormatLink;
            NumberFormatManager.UpdateControl(HslApp.StringManager, strFormat, objType);         
        }

        private string GetFormatCode(ref bool isFormatLink)
        {
            ParameterType type = ParameterType.ParameterInvalid;
            // DataLabel reads the data-label set and Trendline the trendline text set; the
            // branches below rely on this pairing.
            switch (objType)
            {
                case NumberFormatManager.ObjectType.AxisTick:
                    type = ParameterType.ParameterChartAxisText;
                    break;
                case NumberFormatManager.ObjectType.DataLabel:
                    type = ParameterType.ParameterChartDataLabel;
                    break;
                case NumberFormatManager.ObjectType.Trendline:
                    type = ParameterType.ParameterChartTrendLineText;
                    break;
            }

            // The set requested depends on objType, so this must follow the switch above.
            TalretecParameterSetModule.TalretecParameterSet parameters = uiHelper.GetChartSet(type);
            if (parameters == null)
            {
                // Only data labels fall back to the chart number-format set. That set is then read
                // with the data-label item ids in the else branch below.
                if (objType != NumberFormatManager.ObjectType.DataLabel)
                    return "";
                else
                {
                    parameters = uiHelper.GetChartSet(ParameterType.ParameterChartNumberFormat);
                    if (parameters == null)
                        return "";
                }
            }
            
            string strFormat = "";
            // Axis and trendline sets keep the format one level down, in the nested set under
            // NumberFormatItem. Data labels keep the code and link items directly in their own
            // set.
            if (type == ParameterType.ParameterChartTrendLineText ||
                type == ParameterType.ParameterChartAxisText)
            {
                if (!parameters.ItemExist(NumberFormatItem))
                    return "";
                // The nested set is a separate object and is disposed on its own once both items
                // are read.
                TalretecParameterSetModule.TalretecParameterSet format = parameters.GetItemSet(NumberFormatItem);
                if (format.ItemExist(NumberFormatCodeItem))
                    strFormat = format.GetString(NumberFormatCodeItem);
                // Only a stored link value of exactly 1 means linked. Any other stored value means
                // not linked.
                if (format.ItemExist(NumberFormatLinkItem))
                    isFormatLink = (format.GetUInt(NumberFormatLinkItem) == 1) ? true : false;
                else
                {
                    // With no stored link item, trendlines default to linked and axes to not
                    // linked.
                    if(type == ParameterType.ParameterChartTrendLineText)
                        isFormatLink = true;
                    else
                        isFormatLink = false;
                }
                format.Dispose();
                format = null;
            }
            else
            {
                if (parameters.ItemExist((int)(ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_NUMFMT_FORMATCODE)))
                     strFormat = parameters.GetString((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_NUMFMT_FORMATCODE);
                // Data labels default to linked when the link item is absent, the same as
                // trendlines.
                if (parameters.ItemExist((int)(ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_NUMFMT_FORMATLINK)))
                    isFormatLink = (parameters.GetUInt((int)ChartParameterConverter.ChartParameterDLbls.ORIGINAL_DLBLS_NUMFMT_FORMATLINK) == 1) ? true : false;
                else
                    isFormatLink = true;
            }

            // Both the literal General code and an empty code display as the localized General
            // string. For example, a nested format set with no code item returns that string
            // rather than an empty one.
            if( strFormat == "General" || strFormat == "")
            {
                strFormat = HslApp.StringManager.GetString("IDS_NUMBER_FORMAT_GENERAL");
            }
            parameters.Dispose();
            parameters = null;
            return strFormat;
         }

        /// <summary>
        /// 将FormatCategoryZone中的控件赋到NumberFormatManager.GetControlSet()里
        /// </summary>
        private void InitNumberFormatControlSet(Linear linear)
        {
            // The control set belongs to NumberFormatManager and is shared. Every field is
            // reassigned on each update, and each as cast leaves its field null when the found
            // control has another type.
            NumberFormatControlSet set = NumberFormatManager.GetControlSet();

            set.comboCategory = linear.Find("IDC_FormatCategoryCombo", true) as Combo;
            set.editDecimalPlace = linear.Find("IDC_DECIMAL_PLACES", true) as Talretec.Controls.Widgets.Edit;
            set.checkUnitComma = linear.Find("IDC_CHECK_UNIT_COMMA", true) as Check;
            set.listNegativeNumber = linear.Find("IDC_NEGATIVE_NUMBER", true) as List;
            set.comboSymbol = linear.Find("IDC_Symbol", true) as Combo;
            set.comboPreset = linear.Find("IDC_Preset", true) as Combo;
            set.comboCountry = linear.Find("IDC_SelectCountry", true) as Combo;
            set.editFormatCode = linear.Find("IDC_FormatCodeEdit", true) as Talretec.Controls.Widgets.Edit;

            set.comboSymbol_Label = linear.Find("IDC_Symbol_Label", true) as Label;
            set.comboPreset_Label = linear.Find("IDC_Preset_Label", true) as Label;
            set.comboCountry_Label = linear.Find("IDC_SelectCountry_Label", true) as Label;
            set.editDecimalPlace_Label = linear.Find("IDC_DECIMAL_PLACES_Label", true) as Label;
            set.listNegativeNumber_Label = linear.Find("IDC_NEGATIVE_NUMBER_Label", true) as Label;
            set.checkFormatLink = linear.Find("IDC_CHECK_FORMAT_LINK", true) as Check;

            // Restricts the decimal-places edit to digit keys, through editDecimalPlace_KeyDown.
            set.editDecimalPlace.KeyDown += new KeyEventHandler(editDecimalPlace_KeyDown);

            // The categories are added only while the combo is empty, so repeated updates do not
            // add duplicates. The order of the Add calls sets each category's combo index.
            if (set.comboCategory.Count == 0)
            {
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_General")));
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_Number")));
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_CURRENCY")));
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_FISCAL")));
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_Date")));
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_Time")));               
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_ChartValuePercent")));
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_FRACTION")));
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_NUMERICAL_INDEX")));
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_TEXT")));
                set.comboCategory.Add(new Data(HslApp.StringManager.GetString("IDS_Others")));
            }
        }

        private void editDecimalPlace_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks every key as handled first, then releases only the top-row and keypad digits 0
            // to 9. For example, Key.D5 and Key.NumPad5 reach the edit, while letters, minus and
            // period do not.
            e.Handled = true;
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
                e.Handled = false;
        }
    }
}
