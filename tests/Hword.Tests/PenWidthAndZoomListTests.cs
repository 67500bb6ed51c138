using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Talretec.Controls.Manager;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// Lists whose items the code reads by caption or index without filling their text: the pen widths the borders
    /// dialog selects again by caption (PageBordersDlg, Data.ToString() is the caption), and the View tab's zoom combo,
    /// whose items ZoomListUpdater selects and ZoomListActor reads by index, in the frame as ComboLoader reads them (a
    /// braced caption is a key of the string pack).
    /// </summary>
    public class PenWidthAndZoomListTests
    {
        private static Dictionary<int, T> Cases<T>(string code, string pattern, Func<string, T> value)
        {
            return Regex.Matches(code, pattern).Cast<Match>().ToDictionary(m => int.Parse(m.Groups[1].Value), m => value(m.Groups[2].Value));
        }

        [Fact]
        public void A_stored_border_width_selects_its_pen_width_again()
        {
            List<string> captions = Shared.Sources.Value["IDD_PenWidthStyle"].Elements().Select(e => (string)e.Attribute("caption")).ToList();
            string dialog = FrameLayoutTests.Source(Path.Combine("Dlg", "PageBordersDlg.cs"));
            float[] widths = Regex.Match(dialog, @"float\[\] borderWidths = \{([^}]*)\}").Groups[1].Value.Split(',')
                .Select(w => float.Parse(w.Trim().TrimEnd('f'), CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(captions.Count, widths.Length);

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                for (int i = 0; i < widths.Length; i++)
                {
                    // Picked: stored in 1/20 pt (widthCombo_Commanding); reopened: divided by 20 and
                    // compared as text with each item (the Borders and Page Border tabs).
                    float stored = (int)(widths[i] * 20);
                    float reopened = stored / 20;
                    Assert.Equal(i, captions.IndexOf(reopened.ToString()));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void The_zoom_list_holds_the_nine_zooms_its_updater_selects_and_its_actor_reads()
        {
            Dictionary<string, string> pack = Talretec.Tests.StringPack.Read("Hword");
            List<string> items = Shared.Frame.Descendants().Single(e => e.Name.LocalName == "Combo" && (string)e.Attribute("command") == "ZoomList")
                .Elements().Select(e => (string)e.Attribute("caption")).Select(c => c.StartsWith("{") ? pack[c.Trim('{', '}')] : c).ToList();

            string actor = FrameLayoutTests.Source(Path.Combine("Actor", "View", "ViewActor.cs"));
            actor = actor.Substring(actor.IndexOf("class ZoomListActor"));
            // Indices 0-2 pick a fit mode, the one the actor gives the same-named text typed in.
            Dictionary<int, int> modes = Cases(actor, @"case (\d):\s*type = (\d);", int.Parse);
            Dictionary<string, string> texts = Regex.Matches(actor, @"string (\w+) = HwordApp\.StringManager\.GetString\(""(\w+)""").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            Dictionary<int, string> typed = Regex.Matches(actor, @"combo\.Text == (\w+)\)\s*\{\s*type = (\d);").Cast<Match>()
                .ToDictionary(m => int.Parse(m.Groups[2].Value), m => m.Groups[1].Value);
            // Indices 3-8 are zoom rates, as the updater selects them for the document's rate.
            Dictionary<int, float> scales = Cases(actor, @"case (\d):\s*value = ([\d.]+)f?;", s => float.Parse(s, CultureInfo.InvariantCulture));
            Dictionary<int, int> rates = Cases(FrameLayoutTests.Source(Path.Combine("Updater", "View", "ZoomListUpdater.cs")),
                @"case (\d+):\s*comboBox\.SelectedIndex = (\d+);", int.Parse).ToDictionary(r => r.Value, r => r.Key);
            Assert.Equal(scales.Keys.OrderBy(k => k), rates.Keys.OrderBy(k => k));
            Assert.All(scales, s => Assert.Equal(rates[s.Key], (int)Math.Round(s.Value * 100)));

            var expected = modes.OrderBy(m => m.Key).Select(m => pack[texts[typed[m.Value]]]).Concat(rates.OrderBy(r => r.Key).Select(r => r.Value + "%")).ToList();
            Assert.Equal(9, expected.Count);
            Assert.Equal(expected, items);
        }
    }
}
