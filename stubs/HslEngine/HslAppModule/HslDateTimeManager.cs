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

    public HslDateTimeManager() { }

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
