/*
 * Classifies a chart number format code and sets the number-format zone's widgets to match it.
 * UpdateControl works on the one static NumberFormatControlSet that GetControlSet hands out, so
 * the widgets must be assigned to that set before UpdateControl runs. It calls GetCategory to pick
 * the category, and GetDecimalPlaces and UsesThousandsSeparator to fill the decimal box and the
 * separator check. It then calls Show to collapse the controls the category lacks.
 */
using System;
using System.Text.RegularExpressions;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Chart
{
    /// <summary>
    /// The widgets of the number-format zone (category, decimal places, thousands separator,
    /// negative numbers, currency symbol, preset, country, format code, source link), bound by
    /// the zone's updater.
    /// </summary>
    public class NumberFormatControlSet
    {
        public Combo comboCategory;
        public Talretec.Controls.Widgets.Edit editDecimalPlace;
        public Check checkUnitComma;
        public Talretec.Controls.Widgets.List listNegativeNumber;
        public Combo comboSymbol;
        public Combo comboPreset;
        public Combo comboCountry;
        public Talretec.Controls.Widgets.Edit editFormatCode;
        public Label comboSymbol_Label;
        public Label comboPreset_Label;
        public Label comboCountry_Label;
        public Label editDecimalPlace_Label;
        public Label listNegativeNumber_Label;
        public Check checkFormatLink;
    }

    /// <summary>
    /// Shows a number format code in the number-format zone: picks the category the code
    /// belongs to (in the category list's order: general, number, currency, accounting, date,
    /// time, percentage, fraction, scientific, text, other), the decimal places and thousands
    /// separator it uses, shows the controls that category has, and puts the code in the code box.
    /// </summary>
    public static class NumberFormatManager
    {
        /// <summary>The chart part whose number format is shown.</summary>
        public enum ObjectType
        {
            AxisTick = 0,
            DataLabel = 1,
            Trendline = 2,
        }

        public enum Category
        {
            /// <summary>
            /// The values are the category combo's item indexes: UpdateControl assigns
            /// (int)category to SelectedIndex directly, so reordering either the enum or the
            /// combo's items shows the wrong category.
            /// </summary>
            General = 0,
            Number = 1,
            Currency = 2,
            Accounting = 3,
            Date = 4,
            Time = 5,
            Percentage = 6,
            Fraction = 7,
            Scientific = 8,
            Text = 9,
            Other = 10,
        }

        /// <summary>
        /// One instance is shared by every caller, so widgets assigned to it by one caller are the
        /// ones every UpdateControl call changes.
        /// </summary>
        private static readonly NumberFormatControlSet controlSet = new NumberFormatControlSet();

        public static NumberFormatControlSet GetControlSet()
        {
            return controlSet;
        }

        /// <summary>The category of a format code; the localized general name counts as General.</summary>
        public static Category GetCategory(string formatCode, string generalName)
        {
            // The literal "General" check is case-sensitive; a null or empty code also counts as
            // General.
            if (string.IsNullOrEmpty(formatCode) || formatCode == "General" || formatCode == generalName)
                return Category.General;
            // Strips quoted literals and backslash-escaped characters so their letters are not
            // read as format symbols. For example, "0 \"hrs\"" becomes "0 ", which ends as Number
            // instead of matching h and s as Time.
            string code = Regex.Replace(formatCode, "\"[^\"]*\"|\\\\.", string.Empty);
            if (code.Contains("@"))
                return Category.Text;
            if (code.IndexOf("E+", StringComparison.OrdinalIgnoreCase) >= 0 || code.IndexOf("E-", StringComparison.OrdinalIgnoreCase) >= 0)
                return Category.Scientific;
            if (code.Contains("%"))
                return Category.Percentage;
            if (Regex.IsMatch(code, @"\?+/[\?0-9]+"))
                return Category.Fraction;
            // The tests run in order and the first hit wins, so "_($* #,##0_)" is Accounting even
            // though it holds a $.
            if (code.StartsWith("_(") || code.Contains("* "))
                return Category.Accounting;
            if (Regex.IsMatch(code, "[$€£¥₩]") || code.Contains("[$"))
                return Category.Currency;
            // Time applies only when h or s appears with no y or d. So "mm:ss" is Time, while
            // "d/m/yy h:mm" falls through to Date.
            if (Regex.IsMatch(code, "[hHs]") && !Regex.IsMatch(code, "[yYdD]"))
                return Category.Time;
            // m{1,4} matches any single m, so a code whose only date letter is m, such as "mmm",
            // is Date.
            if (Regex.IsMatch(code, "[yYdD]|m{1,4}"))
                return Category.Date;
            if (Regex.IsMatch(code, "[0#]"))
                return Category.Number;
            return Category.Other;
        }

        /// <summary>Digits after the decimal point of the code's first section.</summary>
        public static int GetDecimalPlaces(string formatCode)
        {
            if (string.IsNullOrEmpty(formatCode))
                return 0;
            string section = formatCode.Split(';')[0];
            // Counts the 0 and # placeholders right after the first point. For example,
            // "#,##0.0#;(#,##0.00)" keeps "#,##0.0#" and gives 2 from "0#".
            Match m = Regex.Match(section, @"\.([0#]+)");
            return m.Success ? m.Groups[1].Value.Length : 0;
        }

        /// <summary>Whether the code groups thousands (#,##0).</summary>
        public static bool UsesThousandsSeparator(string formatCode)
        {
            // A comma must sit between two digit placeholders in the first section. "#,##0" is
            // true, while "0," is false because nothing follows the comma.
            return !string.IsNullOrEmpty(formatCode) && Regex.IsMatch(formatCode.Split(';')[0], @"[#0],[#0]");
        }

        public static void UpdateControl(Talretec.Controls.Manager.StringManager stringManager, string formatCode, ObjectType objectType)
        {
            NumberFormatControlSet set = controlSet;
            // With no string manager the localized name falls back to "General", so no other
            // spelling counts as General.
            string generalName = stringManager != null ? stringManager.GetString("IDS_NUMBER_FORMAT_GENERAL") : "General";
            Category category = GetCategory(formatCode, generalName);

            if (set.comboCategory != null)
                set.comboCategory.SelectedIndex = (int)category;
            if (set.editFormatCode != null)
                set.editFormatCode.Text = formatCode ?? string.Empty;

            // These flags decide which controls show. For example, Percentage gets the decimal box
            // but not the negative list or the symbol combo.
            bool hasDecimals = category == Category.Number || category == Category.Currency || category == Category.Accounting
                || category == Category.Percentage || category == Category.Scientific;
            bool hasNegative = category == Category.Number || category == Category.Currency;
            bool hasSymbol = category == Category.Currency || category == Category.Accounting;
            bool hasPreset = category == Category.Date || category == Category.Time || category == Category.Fraction;

            if (set.editDecimalPlace != null)
                set.editDecimalPlace.Text = hasDecimals ? GetDecimalPlaces(formatCode).ToString() : string.Empty;
            if (set.checkUnitComma != null)
                set.checkUnitComma.IsChecked = category == Category.Number && UsesThousandsSeparator(formatCode);

            Show(set.editDecimalPlace, hasDecimals);
            Show(set.editDecimalPlace_Label, hasDecimals);
            Show(set.checkUnitComma, category == Category.Number);
            Show(set.listNegativeNumber, hasNegative);
            Show(set.listNegativeNumber_Label, hasNegative);
            Show(set.comboSymbol, hasSymbol);
            Show(set.comboSymbol_Label, hasSymbol);
            Show(set.comboPreset, hasPreset);
            Show(set.comboPreset_Label, hasPreset);
            Show(set.comboCountry, category == Category.Date);
            Show(set.comboCountry_Label, category == Category.Date);
        }

        private static void Show(ITalretecView view, bool visible)
        {
            // A null view is skipped, so fields never assigned to the shared set don't stop the
            // other controls from updating.
            if (view != null)
                view.Visibility = visible ? AttrType.Visibility.Visible : AttrType.Visibility.Collapsed;
        }
    }
}
