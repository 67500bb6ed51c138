/*
 * Exercises small parts of the word processor directly: command-line parsing, status-bar and
 * file-name helpers, unit conversions, the document tabs of a frame view and the recent-settings
 * store. Classes that touch the disk work in a temporary directory or file named per test instance
 * and remove it in Dispose; xUnit builds a new instance for every test. The recent-settings tests
 * subclass the manager only to give it a PathManager and an IniManager on a throwaway file.
 * Several of them read back through a second manager on the same file, which proves the values
 * were written out and not merely held in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Hword;
using Hword.Util;
using HwordAppModule;
using Talretec.Controls.Manager;
using Talretec.Static;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The shell command a start reads from its command line.
    /// </summary>
    public class CommandLineTests
    {
        [Fact]
        public void A_path_alone_opens_that_document()
        {
            CommandParser parser = new CommandParser();
            // A single bare argument is read as a document to open, and its path is kept as given.
            parser.ExecuteParsing(new[] { "letter.hwdt" });
            Assert.Equal(CommandParser.ShellCommandType.FileOpen, parser.ShellCommand);
            Assert.Contains("letter.hwdt", parser.SourcePaths);
        }

        [Fact]
        public void No_argument_opens_nothing()
        {
            CommandParser parser = new CommandParser();
            parser.ExecuteParsing(new string[0]);
            // With no arguments the command is anything but FileOpen; the test does not pin which
            // one.
            Assert.NotEqual(CommandParser.ShellCommandType.FileOpen, parser.ShellCommand);
        }
    }

    /// <summary>
    /// Status-bar captions, file kinds and dialog filters (Hword.HwordUtil).
    /// </summary>
    public class HwordUtilTests : IDisposable
    {
        /// <summary>
        /// A random name per instance keeps tests from sharing a directory.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hword-tests-" + Path.GetRandomFileName());

        public HwordUtilTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes the backups the tests leave behind.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void The_status_bar_menu_shows_the_value_part_of_a_caption()
        {
            // Expected cases: the part after the colon comes out without surrounding spaces, a
            // caption with no colon is trimmed whole, and null gives an empty string rather than
            // null.
            Assert.Equal("1/3", HwordUtil.ParseStatusBarInfo("Page: 1/3"));
            Assert.Equal("Insert", HwordUtil.ParseStatusBarInfo(" Insert "));
            Assert.Equal(string.Empty, HwordUtil.ParseStatusBarInfo(null));
        }

        [Fact]
        public void The_hwp_entries_leave_a_file_dialog_filter()
        {
            string filter = "All|*.hwdt;*.hwp;*.docx|HWP|*.hwp|Word|*.docx";
            // The expected result drops both the HWP pair and *.hwp inside the combined pattern,
            // and keeps the other pairs in their order.
            Assert.Equal("All|*.hwdt;*.docx|Word|*.docx", HwordUtil.RemoveHwpFilter(filter));
        }

        [Fact]
        public void Only_known_formats_are_saved_back_in_place()
        {
            // The check ignores the directory and the case of the extension, and an empty path
            // counts as unsupported.
            Assert.True(HwordUtil.IsSupportExportType(@"C:\docs\a.DOCX"));
            Assert.False(HwordUtil.IsSupportExportType("a.pdf"));
            Assert.False(HwordUtil.IsSupportExportType(string.Empty));
            // Backup and auto-save files are recognised by their .bak and .asv extensions.
            Assert.True(HwordUtil.IsBackupFile("a.bak"));
            Assert.True(HwordUtil.IsAutoSavedFile("a.asv"));
            Assert.False(HwordUtil.IsBackupFile("a.hwdt"));
        }

        [Fact]
        public void A_backup_keeps_the_old_file_and_a_new_file_gets_none()
        {
            string path = Path.Combine(dir, "doc.hwdt");
            File.WriteAllText(path, "old");
            // The expected backup has the same name with a .bak extension and holds the file's
            // previous contents.
            HwordUtil.CreateBackupFile(path);
            Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "doc.bak")));

            // A missing source makes no backup, and the call does not throw.
            HwordUtil.CreateBackupFile(Path.Combine(dir, "missing.hwdt"));
            Assert.False(File.Exists(Path.Combine(dir, "missing.bak")));
        }
    }

    /// <summary>
    /// The unit conversions the dialogs and actors share.
    /// </summary>
    public class UnitConverterTests
    {
        [Fact]
        public void Twips_emus_points_and_millimetres_convert_both_ways()
        {
            // Expected ratios: 1 twip = 635 EMU, 1 pt = 20 twips, 25.4 mm = 1440 twips, and 7200
            // Hncunit = 1440 twips, i.e. 5 per twip. The millimetre and Hncunit checks allow
            // rounding to 3 decimals because float arithmetic is inexact.
            Assert.Equal(635f, HwordUnitConverter.ConvertTwipToEmu(1));
            Assert.Equal(1f, HwordUnitConverter.ConvertEmuToTwip(635));
            Assert.Equal(20f, HwordUnitConverter.ConvertPointToTwip(1));
            Assert.Equal(1440f, HwordUnitConverter.ConvertMilliToTwip(25.4f), 3);
            Assert.Equal(25.4f, HwordUnitConverter.ConvertTwipToMilli(1440), 3);
            Assert.Equal(1440f, HwordUnitConverter.ConvertHncunitToTwip(7200), 3);
        }
    }

    /// <summary>
    /// The document tabs of a frame's view.
    /// </summary>
    public class FrameViewTests
    {
        [Fact]
        public void A_document_gets_one_tab_named_after_its_file()
        {
            // The view is built with a null argument; assigning DocProxy gives it its single tab.
            HwordFrameView view = new HwordFrameView(null);
            view.DocProxy = new HwordDocProxy(Path.Combine("docs", "report.hwdt"));
            Assert.Equal(1, view.TabCount);
            // The caption is the file name only, while GetTabPathName returns the path as it was
            // given.
            Assert.Equal("report.hwdt", view.GetAt(0).Caption);
            Assert.Equal(Path.Combine("docs", "report.hwdt"), view.GetTabPathName(0));
        }

        [Fact]
        public void Out_of_range_tabs_are_refused()
        {
            HwordFrameView view = new HwordFrameView(null);
            view.DocProxy = new HwordDocProxy(string.Empty);
            // An out-of-range index is ignored, and the selection stays on the only tab.
            view.SelectedIndex = 5;
            Assert.Equal(0, view.SelectedIndex);
            // A missing tab reads as null, and a negative index gives an empty path.
            Assert.Null(view.GetAt(1));
            Assert.Equal(string.Empty, view.GetTabPathName(-1));

            // Clearing DocProxy removes the tab.
            view.DocProxy = null;
            Assert.Equal(0, view.TabCount);
            Assert.Null(view.DocProxy);
        }
    }

    /// <summary>
    /// The word processor's own recent settings, kept in the ini store.
    /// </summary>
    public class RecentManagerTests : IDisposable
    {
        /// <summary>
        /// Exists only to assign the manager's PathManager and IniManager, so every read and write
        /// goes to the test's own file.
        /// </summary>
        private sealed class TestRecentManager : HwordRecentManager
        {
            public TestRecentManager(string iniPath)
            {
                PathManager = new PathManager();
                PathManager.Init(null, "hoffice", "120", "Hword");
                IniManager = new IniManager(iniPath);
            }
        }

        /// <summary>
        /// A temporary .xml file per instance; Dispose deletes it only if a test created it.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), "hword-recent-" + Path.GetRandomFileName() + ".xml");

        public void Dispose()
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Status_bar_items_are_saved_and_loaded_over_the_defaults()
        {
            // Values are saved with one manager and loaded with another, so they come from the
            // file.
            new TestRecentManager(path).SaveStatusbarInfos(new Dictionary<string, bool> { { "PageInfo", false }, { "ZoomInfo", true } });

            Dictionary<string, bool> infos = new Dictionary<string, bool> { { "PageInfo", true }, { "WordInfo", true } };
            // Loading overwrites only the keys the caller passes in. PageInfo takes the saved
            // false, WordInfo keeps its default, and the saved ZoomInfo is not added.
            new TestRecentManager(path).LoadStatusbarInfos(infos);
            Assert.False(infos["PageInfo"]);
            Assert.True(infos["WordInfo"]);
            Assert.False(infos.ContainsKey("ZoomInfo"));
        }

        [Fact]
        public void Histories_keep_the_newest_ten_without_repeats()
        {
            TestRecentManager recent = new TestRecentManager(path);
            // Twelve addresses go in, then site5 again. The list is capped at ten, so site0 and
            // site1 drop out, and the repeated site5 moves to the end rather than appearing twice.
            for (int i = 0; i < 12; i++)
            {
                recent.AddWebAddress("http://site" + i);
            }
            recent.AddWebAddress("http://site5");
            List<string> list = recent.GetWebAddressList();
            Assert.Equal(10, list.Count);
            Assert.Equal("http://site5", list[list.Count - 1]);
            Assert.DoesNotContain("http://site0", list);
            Assert.Single(list, s => s == "http://site5");
        }

        [Fact]
        public void Recent_shapes_come_newest_first_and_no_security_level_is_minus_one()
        {
            TestRecentManager recent = new TestRecentManager(path);
            recent.AddShape("Hword", 1, 2);
            recent.AddShape("Hword", 3, 4);
            // Adding (1, 2) again moves it to the front instead of duplicating it, which gives
            // newest-first order.
            recent.AddShape("Hword", 1, 2);
            Assert.Equal(new[] { new KeyValuePair<int, int>(1, 2), new KeyValuePair<int, int>(3, 4) }, recent.GetShapes("Hword"));

            // The level reads -1 until one is stored, and a fresh manager reads back the stored
            // value.
            Assert.Equal(-1, recent.GetSecurityLevel());
            recent.AddSecurityLevel(2);
            Assert.Equal(2, new TestRecentManager(path).GetSecurityLevel());
        }

        [Fact]
        public void Insert_caption_lists_the_pack_labels_first_and_the_user_labels_after()
        {
            // InsertCaptionDlgActor.InitLabelInfo: the pack's three labels, then the stored list.
            Dictionary<string, string> pack = Talretec.Tests.StringPack.Read("Hword");
            TestRecentManager recent = new TestRecentManager(path);
            // Chart is added first but is expected last: the labels set at indices 0 to 2 come
            // first, in index order, followed by Chart.
            recent.AddCaptionLabel("Chart");
            recent.SetCaptionLabel(0, pack["IDS_Figure"]);
            recent.SetCaptionLabel(1, pack["IDS_Equation"]);
            recent.SetCaptionLabel(2, pack["IDS_ShadingApplyToTable"]);
            Assert.Equal(new[] { "Figure", "Equation", "Table", "Chart" }, new TestRecentManager(path).GetCaptionLabelList());
        }
    }
}
