using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Hsl.Dlg;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// Insert > Header and footer's date list as HeaderFooterDlg.InitDateTimeCombo fills it: the
    /// program's HslDateTimeDlgUtil turns the language combo's locale and the calendar combo's entry
    /// into the engine's date strings (HeaderFooterDlg.cs:710-712).
    /// </summary>
    public class HeaderFooterDateTests
    {
        [Fact]
        public void The_date_list_shows_now_in_the_languages_formats()
        {
            CultureInfo culture = CultureInfo.GetCultureInfo("en-US");
            DateTime before = DateTime.Now;
            List<string> english = new HslDateTimeDlgUtil().GetDateTimeString(1033, 0);
            DateTime after = DateTime.Now;
            Assert.Contains(english, text => text == before.ToString("D", culture) || text == after.ToString("D", culture));
            Assert.Contains(english, text => text == before.ToString("t", culture) || text == after.ToString("t", culture));
            Assert.Equal(english.Count, english.Distinct().Count());
        }
    }
}
