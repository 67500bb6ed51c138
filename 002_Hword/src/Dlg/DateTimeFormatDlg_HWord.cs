/*
 * Sets up the date and time dialog's controls from its parameter set and keeps the set and the
 * format list in step. OnInitDialog first gives the language item a default taken from the current
 * UI culture, then fills the language combo from a fixed list of locale ids. It makes sure a
 * calendar row and a calendar item exist, binds the calendar and auto-update controls, and hooks
 * the format list so that a pick stores its format string. FillFormats runs at the end of
 * OnInitDialog and again after every language change. Each time, it rebuilds the list with today's
 * text in each format and reselects the stored format.
 */
using System.Globalization;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hword.Dlg
{
    /// <summary>
    /// The insert date and time dialog. The language (IDC_Language, item 5 the locale id) and the
    /// calendar (IDC_CalendarType, item 4) choose how today is shown in each format of
    /// IDC_FormatList, which the actor formats through ConvertDateTimeStringDelegator; item 0 is
    /// the chosen format, item 3 (IDC_AutoUpdate) whether the inserted date updates itself.
    /// </summary>
    public class DateTimeFormatDlg_HWord : ParameterSetDlg
    {
        /// <summary>
        /// Takes a locale id, one string from Formats and the auto-update flag. A null result makes
        /// FillFormats show the raw format string in that row.
        /// </summary>
        public delegate string ConvertDateTimeStringDelegate(int langCode, string dateFormat, bool isAutoUpdate);

        public enum ItemId
        {
            IDC_FormatList = 0,
            IDC_AutoUpdate = 3,
            IDC_CalendarType = 4,
            IDC_Language = 5
        }

        /// <summary>
        /// Standard and custom .NET date-time format strings. The list rows follow this order, so a
        /// row index is an index into this array both when storing a choice and when reselecting
        /// it.
        /// </summary>
        private static readonly string[] Formats = { "d", "D", "yyyy-MM-dd", "dddd, MMMM d, yyyy", "MMMM d, yyyy", "t", "T", "g", "G" };
        /// <summary>
        /// Locale ids offered by the language combo, in row order; a combo index maps back to an id
        /// through this array.
        /// </summary>
        private static readonly int[] Languages = { 1033, 1042, 2052, 1041, 1031, 1036 };

        /// <summary>Formats today in a format and language.</summary>
        public event ConvertDateTimeStringDelegate ConvertDateTimeStringDelegator;

        public Talretec.Frame.FrameEngine FrameEngine { get; set; }

        public DateTimeFormatDlg_HWord(Talretec.Controls.Engine engine)
            : base(engine, "hword_datetime_format_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Only an absent item gets the default, so a language already in the set is kept. The
            // 9 is passed unchanged by every SetUInt and BindSelect here.
            if (!Set.ItemExist((long)ItemId.IDC_Language))
            {
                Set.SetUInt((long)ItemId.IDC_Language, 9, CultureInfo.CurrentUICulture.LCID);
            }

            Combo language = Find(ItemId.IDC_Language.ToString(), true) as Combo;
            if (language != null)
            {
                int current = Set.GetUInt((long)ItemId.IDC_Language);
                foreach (int lcid in Languages)
                {
                    language.Add(new Talretec.Controls.Data(new CultureInfo(lcid).DisplayName));
                }
                // With 1033 stored, IndexOf returns 0 and the first row is selected. A stored id
                // that is not in Languages gives -1, and no row is selected.
                language.SelectedIndex = System.Array.IndexOf(Languages, current);
                language.Commanding += (sender, e) =>
                {
                    // A negative index means no row is chosen, so the stored language is left as
                    // it was.
                    if (language.SelectedIndex >= 0)
                    {
                        Set.SetUInt((long)ItemId.IDC_Language, 9, Languages[language.SelectedIndex]);
                        // Rebuilds the rows because each row's text depends on the language just
                        // stored.
                        FillFormats();
                    }
                };
            }

            Combo calendar = Find(ItemId.IDC_CalendarType.ToString(), true) as Combo;
            // An empty calendar combo gets its single row, so the default index 0 set below has a
            // row to select.
            if (calendar != null && calendar.Count == 0)
            {
                calendar.Add(new Talretec.Controls.Data("Gregorian"));
            }
            if (!Set.ItemExist((long)ItemId.IDC_CalendarType))
            {
                Set.SetUInt((long)ItemId.IDC_CalendarType, 9, 0);
            }
            Binder.BindSelect(calendar, Set, (long)ItemId.IDC_CalendarType, 9);
            Binder.BindCheck(Find(ItemId.IDC_AutoUpdate.ToString(), true) as ITalretecCheckable, Set, (long)ItemId.IDC_AutoUpdate);

            List list = Find(ItemId.IDC_FormatList.ToString(), true) as List;
            if (list != null)
            {
                // Stores the format string itself, not the row index; FillFormats later looks that
                // string up to reselect the row.
                list.Commanding += (sender, e) =>
                {
                    if (list.SelectedIndex >= 0)
                    {
                        Set.SetString((long)ItemId.IDC_FormatList, Formats[list.SelectedIndex]);
                    }
                };
            }
            // Runs last, after the language default exists, so the first fill already uses the
            // chosen locale.
            FillFormats();
        }

        /// <summary>
        /// Lists today in every format for the chosen language.
        /// </summary>
        private void FillFormats()
        {
            List list = Find(ItemId.IDC_FormatList.ToString(), true) as List;
            if (list == null)
            {
                return;
            }
            // Cleared on every call, so a refill after a language change replaces the rows instead
            // of appending to them.
            list.Clear();
            int lcid = Set.GetUInt((long)ItemId.IDC_Language);
            // Any nonzero item value counts as on when it is passed to the converter.
            bool autoUpdate = Set.GetInt((long)ItemId.IDC_AutoUpdate) != 0;
            foreach (string format in Formats)
            {
                // Without a subscriber, or when it returns null, the row shows the format itself,
                // for example "yyyy-MM-dd".
                string text = ConvertDateTimeStringDelegator == null ? null : ConvertDateTimeStringDelegator(lcid, format, autoUpdate);
                list.Add(new Talretec.Controls.Data(text ?? format));
            }
            // Reselects by string. If the stored item matches none of Formats, IndexOf gives -1
            // and no row is selected.
            list.SelectedIndex = System.Array.IndexOf(Formats, Set.GetString((long)ItemId.IDC_FormatList));
        }
    }
}
