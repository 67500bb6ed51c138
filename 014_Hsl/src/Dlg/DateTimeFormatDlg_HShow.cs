using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;

namespace Hsl.Dlg
{
    /// <summary>
    /// Insert > Date and time (DateTimeTextActor's converter): item 0 the chosen format, its index
    /// among today's date and time in the formats of the language (IDC_FormatList); item 1 whether
    /// the inserted text updates itself (IDC_AutoUpdate); item 2 the language's calendar
    /// (IDC_CalendarType); item 5 the language's locale id (IDC_Language). The languages,
    /// calendars and formats are those of the header and footer dialog (HslDateTimeDlgUtil).
    /// </summary>
    internal sealed class DateTimeFormatDlg_HShow : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_FormatList = 0,
            IDC_AutoUpdate = 1,
            IDC_CalendarType = 2,
            IDC_Language = 5
        }

        // The entries of HslDateTimeDlgUtil.GetLocale, in its order.
        private const int LanguageCount = 20;

        private readonly HslDateTimeDlgUtil util = new HslDateTimeDlgUtil();

        public DateTimeFormatDlg_HShow(Engine engine) : base(engine, @"hshow_datetime_format_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            if (!Set.ItemExist((long)ItemId.IDC_Language))
            {
                Set.SetUInt((long)ItemId.IDC_Language, (uint)ParameterSetAction.Value, util.GetDefaultLocale());
            }

            Combo language = Find(ItemId.IDC_Language.ToString(), true) as Combo;
            if (language != null)
            {
                for (int i = 0; i < LanguageCount; i++)
                {
                    language.Add(new Data(util.GetLanguageName(util.GetLocale(i), Engine)));
                }
                language.SelectedIndex = util.GetSelectedIndex(Set.GetUInt((long)ItemId.IDC_Language));
                language.Commanding += (sender, e) =>
                {
                    if (language.SelectedIndex < 0)
                    {
                        return;
                    }
                    // Another language starts on its own first calendar and format.
                    Set.SetUInt((long)ItemId.IDC_Language, (uint)ParameterSetAction.Value, util.GetLocale(language.SelectedIndex));
                    Set.RemoveItem((long)ItemId.IDC_CalendarType);
                    Set.SetUInt((long)ItemId.IDC_FormatList, (uint)ParameterSetAction.Value, 0);
                    FillCalendars();
                    FillFormats();
                };
            }

            Combo calendar = Find(ItemId.IDC_CalendarType.ToString(), true) as Combo;
            if (calendar != null)
            {
                calendar.Commanding += (sender, e) =>
                {
                    Set.SetUInt((long)ItemId.IDC_CalendarType, (uint)ParameterSetAction.Value, Math.Max(0, calendar.SelectedIndex));
                    FillFormats();
                };
            }

            Binder.BindCheck(Find(ItemId.IDC_AutoUpdate.ToString(), true) as ITalretecCheckable, Set, (long)ItemId.IDC_AutoUpdate, false);
            Binder.BindSelect(Find(ItemId.IDC_FormatList.ToString(), true) as ITalretecSelectEditable, Set, (long)ItemId.IDC_FormatList, 4);
            FillCalendars();
            FillFormats();
        }

        /// <summary>
        /// The calendars of the language; one not chosen yet is the language's first.
        /// </summary>
        private void FillCalendars()
        {
            Combo calendar = Find(ItemId.IDC_CalendarType.ToString(), true) as Combo;
            if (calendar == null)
            {
                return;
            }
            calendar.Clear();
            util.UpdateCalTypeCombo(Set.GetUInt((long)ItemId.IDC_Language), calendar, Engine);
            if (Set.ItemExist((long)ItemId.IDC_CalendarType) && Set.GetUInt((long)ItemId.IDC_CalendarType) < calendar.Count)
            {
                calendar.SelectedIndex = Set.GetUInt((long)ItemId.IDC_CalendarType);
            }
            Set.SetUInt((long)ItemId.IDC_CalendarType, (uint)ParameterSetAction.Value, Math.Max(0, calendar.SelectedIndex));
            calendar.IsEnabled = calendar.Count > 1;
        }

        /// <summary>
        /// Today's date and time in each format of the language and calendar; the chosen one stays
        /// selected, the first when none is.
        /// </summary>
        private void FillFormats()
        {
            List list = Find(ItemId.IDC_FormatList.ToString(), true) as List;
            if (list == null)
            {
                return;
            }
            list.Clear();
            foreach (string text in util.GetDateTimeString(Set.GetUInt((long)ItemId.IDC_Language), Set.GetUInt((long)ItemId.IDC_CalendarType)) ?? new System.Collections.Generic.List<string>())
            {
                list.Add(new Data(text));
            }
            int format = Set.ItemExist((long)ItemId.IDC_FormatList) ? Set.GetUInt((long)ItemId.IDC_FormatList) : 0;
            list.SelectedIndex = format < list.Count ? format : (list.Count > 0 ? 0 : -1);
            if (list.SelectedIndex >= 0)
            {
                Set.SetUInt((long)ItemId.IDC_FormatList, 4, list.SelectedIndex);
            }
        }
    }
}
