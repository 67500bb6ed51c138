/*
 * Covers the file side of the presentation program. It checks the naming rules that tell file
 * kinds apart by extension or prefix, the parsing of one recent-file entry from its XML element,
 * and whole open and save-as actions run through the action manager against a live engine. For
 * each case, OpenAndRecentTests builds an engine whose path manager and recent manager point at a
 * new temporary folder. It wraps that engine in a framework object and registers the framework and
 * a frame-making Site with the app proxy singleton. Actions then run through Run, and results are
 * read back from the frame Site made last and from the recent manager.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Hsl;
using Hsl.Define;
using Hsl.Util;
using HslAppModule;
using Talretec.Controls;
using Talretec.Controls.Manager;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// File kinds by name (Hsl.Util.HslPathUtil).
    /// </summary>
    public class PathUtilTests
    {
        [Fact]
        public void Presentation_formats_are_told_apart_from_old_ones()
        {
            // Extension checks ignore case, so '.PPTX' counts as a supported presentation. '.pptx'
            // is not an old file type, while '.ppt' is.
            Assert.True(HslPathUtil.IsSupportPresentationFileType(@"C:\a\deck.PPTX"));
            Assert.True(HslPathUtil.IsDocumentFileFormat("deck.show"));
            Assert.False(HslPathUtil.IsOldFileType("deck.pptx"));
            Assert.True(HslPathUtil.IsOldFileType("deck.ppt"));
            Assert.True(HslPathUtil.IsPowerPoint2003File("deck.pps"));
            Assert.True(HslPathUtil.IsPowerPointShowFile("deck.ppsx"));
            Assert.True(HslPathUtil.IsOdpFile("deck.odp"));
        }

        [Fact]
        public void Media_and_theme_files_are_recognised()
        {
            // Sound and movie kinds are separate lists: '.mp4' counts as a movie but not as a
            // sound.
            Assert.True(HslPathUtil.IsImageFileType("photo.JPG"));
            Assert.True(HslPathUtil.IsMovieFileType("clip.mp4"));
            Assert.True(HslPathUtil.IsSoundFileType("voice.wav"));
            Assert.True(HslPathUtil.IsThemeFile("office.thmx"));
            Assert.False(HslPathUtil.IsSoundFileType("clip.mp4"));
        }

        [Fact]
        public void Copies_the_program_makes_are_recognised()
        {
            // Temporary slide copies are recognised by the '~X' prefix of the file name, so an
            // ordinary name with the same extension does not match.
            Assert.True(HslPathUtil.IsSlideFilePrev(@"C:\tmp\~X1234.pptx"));
            Assert.True(HslPathUtil.IsAutoSaveFile("deck.asv"));
            Assert.True(HslPathUtil.IsBackupFile("deck.bak"));
            Assert.True(HslPathUtil.IsBackupFile7x("deck.bk$"));
            Assert.False(HslPathUtil.IsSlideFilePrev("deck.pptx"));
        }

        [Fact]
        public void Missing_names_are_no_file_kind()
        {
            // Null, empty and extension-less names give false instead of throwing.
            Assert.False(HslPathUtil.IsSupportPresentationFileType(null));
            Assert.False(HslPathUtil.IsImageFileType(string.Empty));
            Assert.False(HslPathUtil.IsSlideFilePrev(null));
            Assert.False(HslPathUtil.IsThemeFile("noextension"));
        }
    }

    /// <summary>
    /// The recent-file entries the program keeps (HslRecentManager's LastFileListInfo XML).
    /// </summary>
    public class RecentFileTests
    {
        [Fact]
        public void An_entry_is_read_from_its_xml()
        {
            // Each attribute maps to the field of the same name. LastPageIndex is parsed to an
            // integer, while the two times are kept as the strings written.
            RecentFileData data = HslRecentManager.XmlToHShowLastFileListInfo(
                "<LastFileListInfo PathName=\"C:\\Talks\\deck.pptx\" LastPageIndex=\"12\" LastWorkingTime=\"2024-01-02\" LastModifiedTime=\"2024-01-03\" />");
            Assert.Equal(@"C:\Talks\deck.pptx", data.PathName);
            Assert.Equal(12, data.LastPageIndex);
            Assert.Equal("2024-01-02", data.LastWorkingTime);
            Assert.Equal("2024-01-03", data.LastModifiedTime);
        }

        [Fact]
        public void Missing_attributes_keep_their_defaults()
        {
            // A new RecentFileData supplies the defaults, so an element carrying only PathName
            // leaves LastPageIndex at whatever the constructor sets.
            RecentFileData empty = new RecentFileData();
            RecentFileData data = HslRecentManager.XmlToHShowLastFileListInfo("<LastFileListInfo PathName=\"a.pptx\" />");
            Assert.Equal("a.pptx", data.PathName);
            Assert.Equal(empty.LastPageIndex, data.LastPageIndex);
        }

        [Fact]
        public void Broken_entries_are_refused()
        {
            // Malformed XML surfaces as XmlException and a non-numeric page index as
            // FormatException. Neither is caught inside the parser, so callers must handle them.
            Assert.Throws<XmlException>(() => HslRecentManager.XmlToHShowLastFileListInfo("<LastFileListInfo PathName="));
            Assert.Throws<System.FormatException>(() => HslRecentManager.XmlToHShowLastFileListInfo("<LastFileListInfo LastPageIndex=\"x\" />"));
        }
    }

    /// <summary>
    /// The file commands' engine actions as the program hands them over: opening with the open
    /// dialog's or the recent-file dialog's items, saving under a new name, and the recent list
    /// (the program's HslRecentManager, behind the framework the engine is given) they fill.
    /// </summary>
    public class OpenAndRecentTests : IDisposable
    {
        /// <summary>The program's side as the engine sees it: a new frame made on each request.</summary>
        private sealed class Site : Window
        {
            /// <summary>
            /// Each request makes a new frame on the proxy singleton, attaches this site to it and
            /// keeps it in Frame, so after an action Frame is the frame that action opened.
            /// </summary>
            public override HslFrameProxy CreateFrame(bool isShow, bool isNewDoc) { Frame = HslAppProxy.GetInstance().CreateNewFrame(); Frame.SetFrameSite(this, null); return Frame; }
        }

        /// <summary>
        /// One random folder per instance; xUnit builds a new instance for each case, so cases
        /// never share files or recent lists.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "hsl-open-" + Path.GetRandomFileName());
        private readonly Site site = new Site();
        /// <summary>
        /// Created without running its constructor, so only the members set below are in place.
        /// </summary>
        private readonly Engine engine = (Engine)FormatterServices.GetUninitializedObject(typeof(Engine));

        public OpenAndRecentTests()
        {
            Directory.CreateDirectory(folder);
            var paths = new PathManager();
            paths.Init(null, "hoffice", "120", "HShow");
            typeof(Engine).GetProperty("PathManager").SetValue(engine, paths);
            // The recent list is kept in recentInfo.xml inside the temporary folder, so the cases
            // neither read nor write a recent file anywhere else.
            engine.RecentManager = new HslRecentManager { IniManager = new IniManager(Path.Combine(folder, "recentInfo.xml")) };
            var framework = (HslOfficeFramework)FormatterServices.GetUninitializedObject(typeof(HslOfficeFramework));
            // The Engine property is looked up on Framework and set on the uninitialized
            // HslOfficeFramework, which gives the app proxy the engine built above.
            typeof(Framework).GetProperty("Engine").SetValue(framework, engine);
            HslAppProxy.GetInstance().CreateInstance(framework, null, null, null, null, null, null);
            // The site is registered before any action runs, because opening asks it for a frame.
            HslAppProxy.GetInstance().SetSite(site);
        }

        public void Dispose()
        {
            // Exits the app proxy singleton set up by the constructor, then deletes the folder
            // together with every file the case made.
            HslAppProxy.GetInstance().ExitInstance();
            Directory.Delete(folder, true);
        }

        private string NewFile(string name)
        {
            string path = Path.Combine(folder, name);
            // The file is written empty; the open cases below succeed with it.
            File.WriteAllText(path, string.Empty);
            return path;
        }

        private static bool Run(int actionId, HslFrameProxy frame, Action<TalretecParameterSet> fill)
        {
            // Opening needs no existing frame, so a null frame creates the action without a
            // marker; otherwise the action targets the given frame's marker. The using block
            // disposes the action once Execute returns.
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(frame == null ? null : frame.GetMarker(), actionId))
            {
                // The fill callback writes the dialog items the action reads into a new set with
                // id 0, and Execute's result is returned as it is.
                var set = new TalretecParameterSet(0);
                fill(set);
                return action.Execute(set);
            }
        }

        [Fact]
        public void A_presentation_opened_and_saved_under_a_new_name_are_both_in_the_recent_list()
        {
            string opened = NewFile("talk.pptx"), saved = Path.Combine(folder, "talk 2.pptx");
            var files = new TalretecParameterArray(1);
            files.SetString(0, opened);
            // OpenDlgActor's items, then SaveAsDlgActor's path.
            Assert.True(Run(HslAID.HSLAID_OPEN_DOCUMENT, null, set => set.SetItemArray((int)HDEngineSet.eHDEngineSetId.HWPParam_IDM_FILE_OPEN_List, files)));
            // Save-as runs on the frame the open just made, which Site kept in Frame.
            Assert.True(Run(HslAID.HSLAID_SAVE_AS_DOCUMENT, site.Frame, set => set.SetString(HslActionManager.SavePathItem, saved)));

            // The HShow list is newest first: the save-as path comes before the opened one, and
            // both are present.
            Assert.Equal(new[] { saved, opened }, engine.RecentManager.GetRecentFileListInfos("HShow", null).Select(data => data.PathName));
        }

        /// <summary>Resetting the program's recent list (HslApp.ResetRecentFile) keeps the other programs' recent files, newest first.</summary>
        [Fact]
        public void Clearing_the_presentation_recent_list_keeps_the_others_in_their_order()
        {
            string older = NewFile("a.docx"), newer = NewFile("b.docx");
            engine.RecentManager.AddRecentFileList(new RecentFileData("HWord", older, false, null));
            engine.RecentManager.AddRecentFileList(new RecentFileData("HWord", newer, false, null));
            engine.RecentManager.AddRecentFileList(new RecentFileData("HShow", NewFile("talk.pptx"), false, null));

            engine.RecentManager.ClearRecentFileList("HShow");

            // Passing null lists every program's entries. After HShow is cleared only the two
            // HWord entries remain, with the later-added b.docx first.
            Assert.Equal(new[] { newer, older }, engine.RecentManager.GetRecentFileListInfos(null, null).Select(data => data.PathName));
        }

        /// <summary>A package opens its slides in the order of the presentation part's list (its ids through the part's relationships), not of their names.</summary>
        [Fact]
        public void A_package_opens_its_slides_in_the_order_of_its_slide_list()
        {
            string deck = Decks.Write(Decks.Title("Second", "Arial"), Decks.Title("First", "Arial"));
            using (var zip = System.IO.Compression.ZipFile.Open(deck, System.IO.Compression.ZipArchiveMode.Update))
            {
                // The slide list names rId2 first and rId1 second. The relationships point rId2 at
                // the absolute '/ppt/slides/slide2.xml' and rId1 at the relative
                // 'slides/slide1.xml', so both target forms must resolve. Traced through: id 256
                // leads to rId2 and so to slide2, which opens first and, as the expected titles
                // show, holds 'First'.
                foreach (var part in new[] { ("ppt/presentation.xml", "<p:presentation xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><p:sldIdLst><p:sldId id=\"256\" r:id=\"rId2\"/><p:sldId id=\"257\" r:id=\"rId1\"/></p:sldIdLst></p:presentation>"),
                    ("ppt/_rels/presentation.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Target=\"slides/slide1.xml\"/><Relationship Id=\"rId2\" Target=\"/ppt/slides/slide2.xml\"/></Relationships>") })
                    using (var writer = new StreamWriter(zip.CreateEntry(part.Item1).Open()))
                        writer.Write(part.Item2);
            }
            var files = new TalretecParameterArray(1);
            files.SetString(0, deck);
            // OpenDlgActor's items.
            Assert.True(Run(HslAID.HSLAID_OPEN_DOCUMENT, null, set => set.SetItemArray((int)HDEngineSet.eHDEngineSetId.HWPParam_IDM_FILE_OPEN_List, files)));
            // The package is deleted before the titles are read, so the titles must come from what
            // the open loaded.
            File.Delete(deck);
            Assert.Equal(new[] { "First", "Second" }, new[] { 0, 1 }.Select(i => site.Frame.GetSlidePageTitle(i, true)));
        }

        [Fact]
        public void The_recent_file_buttons_files_open_read_only_as_chosen()
        {
            string chosen = NewFile("old talk.pptx");
            var files = new TalretecParameterArray(1);
            files.SetString(0, chosen);
            // RecentFileActor's items.
            Assert.True(Run(HslAID.HSLAID_OPEN_DOCUMENT, null, set =>
            {
                // The recent-file items differ from the open dialog's: a RecentFileName array plus
                // a read-only flag of 1.
                set.SetItemArray(Const.D.RecentFileName, files);
                set.SetUInt(Const.D.RecentFileOpenReadOnly, 1u);
            }));

            // The frame shows the chosen path and reports itself read-only, so the flag reached
            // the open.
            Assert.Equal(chosen, site.Frame.GetDocumentPath());
            Assert.True(site.Frame.IsReadOnlyFile());
        }
    }
}
