using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Talretec.Tests;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// The presentation program's string pack (HShow.String.en-US) against what its jobs read from
    /// it. HslFileDialogManager and FontParaDlg need the program's window (WPF), so their tables are
    /// read from their sources and the pack from its XAML.
    /// </summary>
    public class StringPackTests
    {
        private static readonly Dictionary<string, string> Pack = StringPack.Read("HShow");

        // One row of HslFileDialogManager.InitFilterItem: new HslFileInfo(folder, filter, index, isAllFilter, title, ..., communitingFilter).
        private static readonly Regex FilterItem = new Regex(@"m_FilterItems\.Add\(Type\.(\w+),\s*new HslFileInfo\(([^;]*)\)\);");

        private static string Text(string key)
        {
            Assert.True(Pack.TryGetValue(key, out string text) && text.Length > 0, key + " is missing from the pack");
            return text;
        }

        /// <summary>
        /// HslFileDialogManager's constructor, which File > Open, Save As, Insert > Picture and
        /// Tools > Options OK run, reads every communicating filter and throws on an empty one. The
        /// dialogs of those jobs show their filter as HslFileInfo builds it (the all-files entry
        /// before it, one trailing bar dropped): description|pattern pairs, with the pair their
        /// start index picks, and their title.
        /// </summary>
        [Fact]
        public void The_file_dialogs_of_the_jobs_find_their_filters_and_titles_in_the_pack()
        {
            MatchCollection rows = FilterItem.Matches(File.ReadAllText(Path.Combine(FrameDescriptionTests.Source, "HslFileDialogManager.cs")));
            Assert.True(rows.Count > 30);
            string[] jobs = { "FileOpen", "FileSave", "Image" };
            foreach (Match row in rows)
            {
                string[] args = row.Groups[2].Value.Split(',').Select(a => a.Trim().Trim('"')).ToArray();
                if (args.Length > 8)
                    Text(args[8]);
                if (!jobs.Contains(row.Groups[1].Value))
                    continue;
                // The picture filter is built from the installed decoders (ImageFilterUtil).
                if (args[1] != "IDS_LoadImageFilter")
                {
                    string filter = (args[3] == "true" ? Text("IDS_AllFileFilter") : string.Empty) + Text(args[1]);
                    string[] parts = (filter.EndsWith("|") ? filter.Substring(0, filter.Length - 1) : filter).Split('|');
                    Assert.True(parts.Length % 2 == 0 && parts.All(p => p.Length > 0), row.Groups[1].Value + ": " + filter);
                    Assert.True(parts.Length / 2 >= int.Parse(args[2]), row.Groups[1].Value + " starts past its filters");
                }
                if (args[4].StartsWith("IDS_"))
                    Text(args[4]);
            }

            // ResetSaveFilter gives the Options dialog's save formats (SaveConfigDlg: 0 pptx, 1 ppt)
            // the save dialog's filters 1 and 2.
            string[] save = Text("IDS_SaveFileFilter").Split('|');
            Assert.Equal("*" + Text("IDS_PPTXFileType"), save[1]);
            Assert.Equal("*" + Text("IDS_PPTFileType"), save[3]);
        }

        /// <summary>
        /// Format > Font: a stored theme-font marker shows as its "Title"/"Body" entry and a picked
        /// entry stores its marker again; FontParaDlg tells them apart by prefix (IndexOf == 0).
        /// </summary>
        [Fact]
        public void The_font_dialog_tells_theme_font_markers_and_entries_apart()
        {
            foreach (string script in new[] { "Latin", "Ea", "Cs" })
            {
                string major = Text("IDS_Major" + script + "Typeface"), minor = Text("IDS_Minor" + script + "Typeface");
                string title = Text("IDS_" + script + "TypefaceTitle"), body = Text("IDS_" + script + "TypefaceBody");
                string local = Text("IDS_UseLocalFont");

                // SetInitFontName: the stored marker picks its entry.
                Assert.True(major.IndexOf(major) == 0 && minor.IndexOf(major) != 0);
                Assert.True(minor.IndexOf(minor) == 0 && major.IndexOf(minor) != 0);
                // SetFontName: the entry ("Title: Calibri", GetLocalFontName) gives back its marker.
                string titleEntry = string.Format("{0}: {1}", title, "Calibri"), bodyEntry = string.Format("{0}: {1}", body, "Calibri");
                Assert.True(titleEntry.IndexOf(title) == 0 && bodyEntry.IndexOf(title) != 0);
                Assert.True(bodyEntry.IndexOf(body) == 0 && titleEntry.IndexOf(body) != 0);
                Assert.True(local.IndexOf(title) != 0 && local.IndexOf(body) != 0);
                Assert.True(titleEntry.IndexOf(local) != 0 && bodyEntry.IndexOf(local) != 0);
            }
        }
    }
}
