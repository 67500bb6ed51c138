// Stand-in for the presentation engine's managed face (HslAppModule): HslDateTimeManager, the date
// and time choices of the header and footer and date dialogs.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace HslAppModule
{
  public partial class HslDateTimeManager
  {
    /// <summary>
    /// The calendars of the dialogs' calendar lists by culture, in the order HslDateTimeDlgUtil
    /// lists them (Gregorian first; Arabic Hijri and Um al-Qura, the Japanese and Taiwan eras, the
    /// Korean lunisolar calendar and era); any other culture has the Gregorian one.
    /// </summary>
    private static readonly Dictionary<string, Type[]> s_Calendars = new Dictionary<string, Type[]>
    {
      { "ar-SA", new[] { typeof(GregorianCalendar), typeof(HijriCalendar), typeof(UmAlQuraCalendar) } },
      { "ja-JP", new[] { typeof(GregorianCalendar), typeof(JapaneseCalendar) } },
      { "zh-TW", new[] { typeof(GregorianCalendar), typeof(TaiwanCalendar) } },
      { "ko-KR", new[] { typeof(GregorianCalendar), typeof(KoreanLunisolarCalendar), typeof(KoreanCalendar) } },
    };
    /// <summary>The standard date and time formats the lists offer: short and long date, long date with short and long time, short date with short and long time, month and day, year and month, short and long time.</summary>
    private static readonly string[] s_Formats = { "d", "D", "f", "F", "g", "G", "M", "Y", "t", "T" };

    /// <summary>The date dialogs' languages (the locale ids of HslDateTimeDlgUtil's language list) and their cultures.</summary>
    private static readonly Dictionary<int, string> s_Languages = new Dictionary<int, string>
    {
      { 1042, "ko-KR" }, { 1033, "en-US" }, { 1041, "ja-JP" }, { 2052, "zh-CN" }, { 1028, "zh-TW" }, { 1025, "ar-SA" }, { 1031, "de-DE" },
      { 1046, "pt-BR" }, { 3082, "es-ES" }, { 1049, "ru-RU" }, { 1043, "nl-NL" }, { 1036, "fr-FR" }, { 2057, "en-GB" }, { 1040, "it-IT" },
      { 1045, "pl-PL" }, { 1066, "vi-VN" }, { 1054, "th-TH" }, { 1109, "my-MM" }, { 84, "lo" }, { 3084, "fr-CA" },
    };

    public HslDateTimeManager() { }

    /// <summary>The culture of a date dialog's language; Korean for a locale id the dialogs don't list, as their date lists take it.</summary>
    internal static string GetCultureName(int locale)
    {
      string name;
      return s_Languages.TryGetValue(locale, out name) ? name : "ko-KR";
    }

    /// <summary>The locale id of a culture among the date dialogs' languages; Korean's for another culture, as the dialogs default.</summary>
    internal static int GetLocale(string cultureName)
    {
      foreach (KeyValuePair<int, string> language in s_Languages)
      {
        if (language.Value == cultureName)
          return language.Key;
      }
      return 1042;
    }

    /// <summary>
    /// Now in each of the culture's standard formats (s_Formats), once each, in the calendar at
    /// calendarType of its calendar list where the culture writes dates in it (else its own); an
    /// unknown culture gives the current one's.
    /// </summary>
    public List<string> GetDateTimeStrings(string cultureName, int calendarType)
    {
      CultureInfo culture;
      try { culture = (CultureInfo)CultureInfo.GetCultureInfo(cultureName).Clone(); }
      catch (CultureNotFoundException) { culture = (CultureInfo)CultureInfo.CurrentCulture.Clone(); }
      Type[] calendars;
      Calendar calendar = s_Calendars.TryGetValue(culture.Name, out calendars) && calendarType >= 0 && calendarType < calendars.Length ? Array.Find(culture.OptionalCalendars, optional => optional.GetType() == calendars[calendarType]) : null;
      if (calendar != null)
        culture.DateTimeFormat.Calendar = calendar;
      DateTime now = DateTime.Now;
      List<string> strings = new List<string>();
      foreach (string format in s_Formats)
      {
        string text = now.ToString(format, culture);
        if (!strings.Contains(text))
          strings.Add(text);
      }
      return strings;
    }
  }
}
