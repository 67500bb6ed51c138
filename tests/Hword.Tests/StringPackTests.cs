using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Hword.Util;
using Talretec.Tests;
using TalretecBaseModule;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The word processor's string pack holds what its file dialogs are built from
    /// (HwordFileDialogManager.HwordFileInfo: the pack's filter, HwordUtil.RemoveHwpFilter, the
    /// dialog's 1-based filter index).
    /// </summary>
    public class StringPackTests
    {
        private static readonly Dictionary<string, string> Pack = StringPack.Read("Hword");

        private static ExplorerStyleFileDlg Dialog(string filterKey)
        {
            var dialog = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.SAVE, null);
            dialog.SetFilter(HwordUtil.RemoveHwpFilter(Pack[filterKey].TrimEnd('|')));
            return dialog;
        }

        [Fact]
        public void Every_file_dialog_the_manager_builds_gets_its_filter_from_the_pack()
        {
            // HwordFileDialogManager's constructor builds every dialog type at once, and an empty
            // filter throws there, so File > Open, Save and Insert > Picture need them all.
            string source = FrameLayoutTests.Source("HwordFileDialogManager.cs");
            var keys = Regex.Matches(source, @"new HwordFileInfo\([^,]+, ""(\w+)""").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.Contains("IDS_SAVE_FILE_FILTER", keys);
            Assert.All(keys, key => Assert.Matches(@"^[^|]+\|[^|]+(\|[^|]+\|[^|]+)*\|?$", Pack.ContainsKey(key) ? Pack[key] : ""));
        }

        [Fact]
        public void Open_save_as_html_and_insert_picture_find_their_file_types()
        {
            // File > Open starts on filter 2, which lists .docx.
            var open = Dialog("IDS_OPEN_FILE_FILTER");
            open.SetFilterIndex(2);
            Assert.Contains("*.docx", open.GetSelectedFileType().Split(';'));

            // Saving a new document selects the filter of its default extension, docx.
            var save = Dialog("IDS_SAVE_FILE_FILTER");
            save.SetFilterIndex(save.GetFilterIndex("*.docx", true) + 1);
            Assert.Equal(".docx", save.GetSelectedFileType().Substring(1));

            // Save As's HTML filter (index 9 of the filter) gives the ".html" SaveAsDlgActor saves as a web page.
            Assert.Equal("*.html", Pack["IDS_SAVE_FILE_FILTER"].Split('|')[2 * 9 - 1]);
            save.SetFilterIndex(save.GetFilterIndex("*.html", true) + 1);
            Assert.Equal(".html", save.GetSelectedFileType().Substring(1));

            // Insert > Picture starts on filter 1, which lists the pictures it can size.
            var picture = Dialog("IDS_OPEN_FILE_IMGFILTER");
            picture.SetFilterIndex(1);
            Assert.Contains("*.png", picture.GetSelectedFileType().Split(';'));
        }
    }
}
