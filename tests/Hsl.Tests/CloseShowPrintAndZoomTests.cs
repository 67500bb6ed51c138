using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using Hsl.Define;
using Hsl.Define.HslID;
using HslAppModule;
using Talretec.Frame.UxXml;
using Talretec.Office.Dlg;
using Talretec.Office.Dlg.Rtf_Dlg;
using Talretec.Util;
using TalretecParameterSetModule;
using Xunit;
using static Hsl.Tests.Shared;

namespace Hsl.Tests
{
    /// <summary>
    /// File > Close and Exit, the slide show's start and steps, a file the engine can't read,
    /// File > Print and Preview with the Preview tab, and the zoom steps and fits: the program's
    /// actions (HslAID, the command table's numbers), its converters and its commands list, run on
    /// the engine stand-in with a window that records what the engine has it do.
    /// </summary>
    public class CloseShowPrintAndZoomTests : IDisposable
    {
        private readonly List<string> files = new List<string>();
        private readonly List<HslFrameProxy> frames = new List<HslFrameProxy>();

        public CloseShowPrintAndZoomTests()
        {
            // No program framework: the engine's messages have nowhere to go.
            HslAppProxy.GetInstance().CreateInstance(null, null, null, null, null, null, null);
        }

        public void Dispose()
        {
            HslAppProxy.GetInstance().GetPrinterManager().SetActivePrinter(null);
            HslAppProxy.GetInstance().SetSite(null);
            frames.ForEach(HslAppProxy.GetInstance().DestroyFrame);
            files.ForEach(File.Delete);
        }

        private HslFrameProxy Open(Window window, string path)
        {
            HslFrameProxy frame = HslAppProxy.GetInstance().CreateNewFrame();
            frames.Add(frame);
            frame.SetFrameSite(window, null);
            window.Frame = frame;
            files.Add(path);
            Assert.Equal(0, frame.OpenDocument(path, null, false, false, false));
            return frame;
        }

        /// <summary>Four slides, the second hidden (show="0").</summary>
        private string Deck()
        {
            string path = Decks.Write(Decks.Title("Agenda", "Calibri"), Decks.Title("Spare", "Calibri"), Decks.Title("Results", "Calibri"), Decks.Title("Thanks", "Calibri"));
            using (var zip = System.IO.Compression.ZipFile.Open(path, System.IO.Compression.ZipArchiveMode.Update))
            {
                var entry = zip.GetEntry("ppt/slides/slide2.xml");
                string xml;
                using (var reader = new StreamReader(entry.Open()))
                    xml = reader.ReadToEnd();
                entry.Delete();
                using (var writer = new StreamWriter(zip.CreateEntry("ppt/slides/slide2.xml").Open()))
                    writer.Write(xml.Replace("<p:sld ", "<p:sld show=\"0\" "));
            }
            return path;
        }

        private static bool Run(HslFrameProxy frame, int actionId, TalretecParameterSet set = null)
        {
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(frame == null ? null : frame.GetMarker(), actionId))
            {
                return action.Execute(set);
            }
        }

        /// <summary>
        /// File > Close (the command table's action, which CloseDocumentActor runs) closes the active
        /// window's presentation and has the window close itself (HslFrame.Destroy); Exit, from the
        /// start page too (no document), does so for every other window.
        /// </summary>
        [Fact]
        public void Close_ends_the_document_and_its_window_and_Exit_every_window()
        {
            Window first = new Window(), second = new Window();
            HslFrameProxy closed = Open(first, Deck()), other = Open(second, Deck());

            Assert.True(Run(closed, Table["CloseDocument"]));
            Assert.True(first.IsDestroyed);
            Assert.False(closed.IsAttachDocument());
            Assert.Null(closed.GetDocumentPath());
            Assert.False(second.IsDestroyed);

            Assert.True(HslActionManager.GetInstance().IsEnabledAction(null, Table["Exit"]));
            Assert.True(Run(null, Table["Exit"]));
            Assert.True(second.IsDestroyed);
            Assert.False(other.IsAttachDocument());
        }

        /// <summary>
        /// F5 shows the slides not hidden, from the first. The show's view hands each key to the
        /// frame's shortcuts of the show (HslFrame.ProcessShortCut, mode SlideShow), whose map in the
        /// program's shortcuts gives it a command; its table action (HslActor's) moves the show's
        /// marker, which the in-show slide list reads. A right click opens the show menu
        /// (NewShowPopupMenu, to HslContextMenuManager IDC_ShowPopupMenu), whose SlideNavigator list
        /// runs its first action plus the entry. A click steps on; past the end page it quits the
        /// show. Shift+F5 starts at the working slide.
        /// </summary>
        [Fact]
        public void The_show_steps_over_hidden_slides_to_its_third_slide_and_a_step_past_its_end_ends_it()
        {
            var site = new RecordingSite(true);
            HslFrameProxy frame = Open(new Window(), Deck());
            frame.SetFrameSite(site.Site, null);
            HslShowMarker marker = frame.GetShowMarker();
            XmlElement map = Under(XmlUtil.CreateXmlNodeByFilePath(Paths().ShortcutUxXmlFilePath)).Single(m => m.Name == ElementName.ShortcutMap && Mode(m) == Talretec.Controls.ShortCutMode.SlideShow);

            Assert.True(Run(frame, HslAID.HSLAID_RUN_SHOW));
            Assert.Equal(new[] { "Agenda", "Results", "Thanks" }, marker.GetNavigatorPageNames());
            foreach (var (key, virtualKey, page) in new[] { ("Right", 39, 1), ("Space", 32, 2), ("Left", 37, 1), ("Home", 36, 0), ("PageDown", 34, 1), ("P", 80, 0), ("End", 35, 2), ("Back", 8, 1), ("N", 78, 2) })
            {
                Assert.True(frame.OnShowViewMessage(0x100, (IntPtr)virtualKey, IntPtr.Zero));
                Assert.Equal(new object[] { (int)Talretec.Controls.ShortCutMode.SlideShow, virtualKey, 0 }, site.Last("ProcessShortCut"));
                Assert.True(Run(frame, Table[Under(map).Single(k => k.GetAttribute("prevKey") == key && !k.HasAttribute("modifiers")).GetAttribute("command")]));
                Assert.Equal(page, marker.GetCurrentNavigatorPageIndex());
            }

            Assert.Equal(HslFrameProxy.ShowPopupMenu, (int)Enum.Parse(Program.GetType("Talretec.Controls.Commands.CommandType"), "NewShowPopupMenu"));
            XmlElement menu = Find((XmlElement)XmlUtil.CreateXmlNodeByFilePath(Paths().DefaultAppContextMenuFilePath), "IDC_ShowPopupMenu");
            Assert.Equal("NavigatorPageList", Find(menu, "SlideNavigator").GetAttribute("command"));
            Assert.True(Run(frame, Table["NavigatorPageList"] + 1));
            Assert.Equal(1, marker.GetCurrentNavigatorPageIndex());

            Func<bool> click = () => frame.OnShowViewMessage(0x202, IntPtr.Zero, IntPtr.Zero);
            Assert.True(click() && click());
            Assert.True(marker.IsNullPage());
            Assert.True(click());
            Assert.Contains("DestroyWebShowFrame()", site.Said);
            Assert.False(click());

            // From the third slide (its index 2 in the document, the second shown).
            Assert.True(Run(frame, HslActionManager.ActionNextPage));
            Assert.True(Run(frame, HslActionManager.ActionNextPage));
            Assert.True(Run(frame, HslAID.HSLAID_CURRENT_SHOW));
            Assert.Equal(1, marker.GetCurrentNavigatorPageIndex());
        }

        /// <summary>
        /// A file the engine can't read (twelve bytes, no package) picked in the open dialog (the
        /// table's OpenDlg action with OpenDlgActor's items) over an untouched new presentation asks
        /// for no window, so nothing gives way to it (HslApp.CreateFrame): the presentation stays,
        /// the file opens nothing and is left as it was, so no save can overwrite it, nor does
        /// another program's package open; an empty file opens as a new presentation in its place.
        /// </summary>
        [Fact]
        public void A_file_that_is_no_package_is_refused_and_left_as_it_was()
        {
            Window window = new Window();
            HslFrameProxy frame = HslAppProxy.GetInstance().CreateNewFrame();
            frames.Add(frame);
            frame.SetFrameSite(window, null);
            window.Frame = frame;
            HslAppProxy.GetInstance().SetSite(window);
            frame.NewDocument();
            string binary = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ppt"), empty = Path.ChangeExtension(binary, ".pptx");
            files.AddRange(new[] { binary, empty });
            byte[] content = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1, 0, 0, 0, 0 };
            File.WriteAllBytes(binary, content);
            File.WriteAllBytes(empty, new byte[0]);

            // OpenDlgActor's items.
            var list = new TalretecParameterArray(1);
            list.SetString(0, binary);
            var set = new TalretecParameterSet(0);
            set.SetItemArray((int)HDEngineSet.eHDEngineSetId.HWPParam_IDM_FILE_OPEN_List, list);
            Assert.False(Run(null, Table["OpenDlg"], set));
            Assert.Equal(0, window.Frames);
            Assert.Equal(-1, frame.OpenDocument(binary, null, false, false, false));
            Assert.Equal((true, "", 1), (frame.IsAttachDocument(), frame.GetDocumentPath(), frame.GetSlidePageCount()));
            Assert.Equal(content, File.ReadAllBytes(binary));

            // A package of another program (a word processor's) is no presentation either.
            string other = Path.ChangeExtension(binary, ".docx");
            files.Add(other);
            using (var zip = System.IO.Compression.ZipFile.Open(other, System.IO.Compression.ZipArchiveMode.Create))
                zip.CreateEntry("word/document.xml");
            Assert.Equal(-1, frame.OpenDocument(other, null, false, false, false));

            // Nor is a presentation package whose slide is not well-formed XML.
            string broken = Path.ChangeExtension(binary, ".broken.pptx");
            files.Add(broken);
            using (var zip = System.IO.Compression.ZipFile.Open(broken, System.IO.Compression.ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("ppt/slides/slide1.xml").Open()))
                writer.Write("<p:sld><a:t>Q&A</a:t></p:sld>");
            byte[] brokenContent = File.ReadAllBytes(broken);
            Assert.Equal(-1, frame.OpenDocument(broken, null, false, false, false));
            Assert.Equal(brokenContent, File.ReadAllBytes(broken));

            list.SetString(0, empty);
            Assert.True(Run(null, Table["OpenDlg"], set));
            Assert.Equal((empty, 1), (frame.GetDocumentPath(), frame.GetSlidePageCount()));
        }

        /// <summary>
        /// The printer the print dialog lists is found with its status (PrintDlgActor's
        /// ExecutePrinterList) and made the active one (CommitPrinterInfo); the dialog then opens on
        /// it. Slides 2 to 3 typed as its range pass PrintDlgActor's check (the dialog's bounds 1 and
        /// int.MaxValue) and print (its converter), and the next dialog opens on them; slides the deck
        /// lacks, a backward or unreadable range or slide 0 fail it (IDS_InvalidPage).
        /// With a valid printer Preview (enabled) switches the window to the preview layout.
        /// </summary>
        [Fact]
        public void Print_sends_the_dialogs_range_to_the_printer_it_chose_and_Preview_shows_the_preview_layout()
        {
            Window window = new Window();
            HslFrameProxy frame = Open(window, Deck());
            HslAppProxy.GetInstance().SetActiveFrame(frame, true);
            HslPrinterManager printers = HslAppProxy.GetInstance().GetPrinterManager();
            IParameterSetConverter converter = (IParameterSetConverter)Activator.CreateInstance(typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.File.PrintDlgActor+PrintDlgParameterSetConvert", true), 0, 546);

            HslPrinter printer = printers.FindPrinter("Office printer");
            Assert.Equal(0u, printer.GetStatus());
            printers.SetActivePrinter(printer.GetPrinterName());
            Assert.True(frame.IsValidActivePrinter());

            Func<TalretecParameterSet> open = () =>
            {
                var defaults = new TalretecParameterSet(546);
                using (TalretecAction action = HslActionManager.GetInstance().CreateAction(frame.GetMarker(), HslAID.HSLAID_PRINT))
                    Assert.True(action.GetDefault(defaults));
                return converter.ToDlgSet(defaults);
            };
            TalretecParameterSet dlg = open();
            Assert.Equal("Office printer", dlg.GetString(D.PrinterName));
            dlg.SetUInt(D.PrintRangeType, 2u);
            foreach (string range in new[] { "5-8", "1,5", "4-2", "abc", "0", "2-3" })
                Assert.Equal(range == "2-3", printers.IsValidCheckPageNumber(range, 1, int.MaxValue));
            dlg.SetString(D.Range, "2-3");
            Assert.True(Run(frame, HslAID.HSLAID_PRINT, converter.ToEngineSet(dlg)));
            Assert.Equal("2-3", open().GetString(D.Range));

            Assert.True(Run(frame, HslAID.HSLAID_PREVIEW));
            Assert.Equal(7, window.Layout);
            Assert.Equal(8, frame.GetActiveViewStyle());
        }

        /// <summary>
        /// The status bar's plus and minus step the slide editor's zoom by ten percent, which the
        /// status bar's zoom shows; View > Fit zooms it to the slide fitting the view's window, and a
        /// zoom step leaves the fit (the command table's actions, which their HslActors run).
        /// </summary>
        [Fact]
        public void The_zoom_steps_and_fits_change_the_views_zoom_that_the_status_bar_shows()
        {
            HslFrameProxy frame = Open(new Window(), Deck());
            HslUIHelper helper = frame.GetUIHelper();
            Assert.True(Run(frame, Table["PaneZoomInc"]));
            Assert.Equal(110, helper.GetZoom());
            Assert.True(Run(frame, Table["PaneZoomDec"]));
            Assert.True(Run(frame, Table["PaneZoomDec"]));
            Assert.Equal(90, helper.GetZoom());

            // A 16:9 slide of 1280 x 720 pixels in a window of 640 x 480.
            new HslViewProxy(frame, 1).OnChangingSize(new Size(640, 480));
            Assert.True(Run(frame, Table["FitZoom"]));
            Assert.Equal((50, true), (helper.GetZoom(), helper.IsFitZoom()));
            Assert.True(Run(frame, Table["ZoomInc"]));
            Assert.False(helper.IsFitZoom());
        }

        /// <summary>
        /// The Preview tab holds the table's preview commands (53680 to 53722), each listed with the
        /// actor that runs it; PreviewClose, which the frame runs by name when the tab is closed, is
        /// found and leaves the preview for the normal view, its paging and zoom move the preview,
        /// and a target picked is the one checked.
        /// </summary>
        [Fact]
        public void The_preview_tab_pages_zooms_and_PreviewClose_leaves_it()
        {
            var commands = FrameDescriptionTests.Commands(Paths());
            var tab = Under(Frame.Single(n => n.GetAttribute("id") == "IDC_PreviewToolBox")).Where(n => n.HasAttribute(AttributeName.Command)).Select(n => n.GetAttribute(AttributeName.Command)).ToList();
            Assert.Subset(new HashSet<string>(tab), new HashSet<string> { "PrevPage", "NextPage", "GotoFirstPage", "GotoLastPage", "PreviewZoomInc", "PreviewZoomDec", "PreviewTargetSlide", "PreViewColorTypeGrayscale", "ScaleToFitPaper", "SlideBorder", "PrintHiddenSlide", "PrintOrderVert", "PreviewClose" });
            Assert.Equal("HslActor", commands["PreviewClose"].Attributes[AttributeName.Actor].Value);

            Window window = new Window();
            HslFrameProxy frame = Open(window, Deck());
            HslUIHelper helper = frame.GetUIHelper();
            Assert.True(Run(frame, HslAID.HSLAID_PREVIEW));
            Assert.True(helper.IsCheckedAction(53711));
            Assert.True(Run(frame, 53719));
            Assert.Equal((false, true), (helper.IsCheckedAction(53711), helper.IsCheckedAction(53719)));
            Assert.True(Run(frame, HslAID.HSLAID_GOTO_NEXT_PAGE));
            Assert.Equal(1, frame.GetSlidePageIndex());
            Assert.True(Run(frame, HslAID.HSLAID_PREVIEW_ZOOMIN));
            Assert.Equal(110, helper.GetZoom());

            Assert.True(Run(frame, HslAID.HSLAID_CLOSE_PREVIEW));
            Assert.Equal(8, window.Layout);
            Assert.Equal(100, helper.GetZoom());
        }
    }
}
