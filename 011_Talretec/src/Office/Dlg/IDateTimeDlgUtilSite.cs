using System.Collections.Generic;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// What a program tells the date/time parts of its dialogs about locales and calendars.
    /// </summary>
    public interface IDateTimeDlgUtilSite
    {
        /// <summary>The locale id of the program's UI culture.</summary>
        int GetDefaultLocale();

        /// <summary>The locale id of a language combo entry.</summary>
        int GetLocale(int selectedIndex);

        /// <summary>The language combo entry of a locale id.</summary>
        int GetSelectedIndex(int locale);

        /// <summary>The date format type of a locale.</summary>
        int GetDateType(int locale);

        /// <summary>The current date and time in each format of a locale and calendar.</summary>
        List<string> GetDateTimeString(int locale, int calType);

        /// <summary>Fills a calendar combo with the calendars of a locale.</summary>
        void UpdateCalTypeCombo(int locale, Combo calTypeCombo, Talretec.Controls.Engine engine);
    }
}
