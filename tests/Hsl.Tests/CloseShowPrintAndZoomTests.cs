using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Hsl.Define;
using Hsl.Define.HslID;
using HslAppModule;
using Talretec.Frame.UxXml;
using Talretec.Office.Dlg;
using Talretec.Office.Dlg.Rtf_Dlg;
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
        /// F5 shows the slides not hidden from the first; the show's marker (HslShowMarker, which the
        /// in-show slide list, its check and the rehearsal's count read) names them, counts its end
        /// page, and moves with next, previous, first, last and the list's entries; a step past
        /// the end page quits the show. Shift+F5 starts at the working slide.
        /// </summary>
        [Fact]
        public void The_show_steps_over_hidden_slides_to_its_third_slide_and_a_step_past_its_end_ends_it()
        {
            Window window = new Window();
            HslFrameProxy frame = Open(window, Deck());
            HslShowMarker marker = frame.GetShowMarker();

            Assert.True(Run(frame, HslAID.HSLAID_RUN_SHOW));
            Assert.Equal(1, window.ShowsOpen);
            Assert.Equal(new[] { "Agenda", "Results", "Thanks" }, marker.GetNavigatorPageNames());
            Assert.Equal(3, marker.GetNavigatorPageCount() - 1);
            Assert.Equal(0, marker.GetCurrentNavigatorPageIndex());

            Assert.True(Run(frame, HslAID.HSLAID_SHOW_ABSOLUTE_GOTO_NEXT));
            Assert.True(Run(frame, HslAID.HSLAID_SHOW_ABSOLUTE_GOTO_NEXT));
            Assert.Equal(2, marker.GetCurrentNavigatorPageIndex());
            Assert.True(Run(frame, HslAID.HSLAID_SHOW_GOTO_PREVIOUS));
            Assert.True(Run(frame, HslAID.HSLAID_SHOW_FIRST_PAGE));
            Assert.False(Run(frame, HslAID.HSLAID_SHOW_GOTO_PREVIOUS));
            Assert.True(Run(frame, HslAID.HSLAID_SHOW_GOTO_NAVIGATOR_PAGE_BEGIN + 1));
            Assert.Equal(1, marker.GetCurrentNavigatorPageIndex());
            Assert.True(Run(frame, HslAID.HSLAID_SHOW_LAST_PAGE));
            Assert.Equal(2, marker.GetCurrentNavigatorPageIndex());

            Assert.True(Run(frame, HslAID.HSLAID_SHOW_ABSOLUTE_GOTO_NEXT));
            Assert.True(marker.IsNullPage());
            Assert.True(Run(frame, HslAID.HSLAID_SHOW_ABSOLUTE_GOTO_NEXT));
            Assert.Equal(0, window.ShowsOpen);
            Assert.Equal(0, marker.GetNavigatorPageCount());
            Assert.False(Run(frame, HslAID.HSLAID_SHOW_ABSOLUTE_GOTO_NEXT));

            // From the third slide (its index 2 in the document, the second shown).
            Assert.True(Run(frame, HslActionManager.ActionNextPage));
            Assert.True(Run(frame, HslActionManager.ActionNextPage));
            Assert.True(Run(frame, HslAID.HSLAID_CURRENT_SHOW));
            Assert.Equal(1, marker.GetCurrentNavigatorPageIndex());
        }

        /// <summary>
        /// A file the engine can't read (twelve bytes, no package) picked in the open dialog asks
        /// for no window, opens nothing and is left as it was, so no save can overwrite it, nor
        /// does another program's package open; an empty file opens as a new presentation in its
        /// place.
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
            Assert.False(Run(null, HslAID.HSLAID_OPEN_DOCUMENT, set));
            Assert.Equal(0, window.Frames);
            Assert.Equal(-1, frame.OpenDocument(binary, null, false, false, false));
            Assert.False(frame.IsAttachDocument());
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
            Assert.True(Run(null, HslAID.HSLAID_OPEN_DOCUMENT, set));
            Assert.Equal((empty, 1), (frame.GetDocumentPath(), frame.GetSlidePageCount()));
        }

        /// <summary>
        /// The printer the print dialog lists is found with its status (PrintDlgActor's
        /// ExecutePrinterList) and made the active one (CommitPrinterInfo); the dialog then opens on
        /// it, and slides 2 to 3 typed as its range (PrintDlgActor's converter) reach that printer.
        /// With a valid printer Preview (enabled) switches the window to the preview layout.
        /// </summary>
        [Fact]
        public void Print_sends_the_dialogs_range_to_the_printer_it_chose_and_Preview_shows_the_preview_layout()
        {
            Window window = new Window();
            HslFrameProxy frame = Open(window, Deck());
            HslPrinterManager printers = HslAppProxy.GetInstance().GetPrinterManager();
            IParameterSetConverter converter = (IParameterSetConverter)Activator.CreateInstance(typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.File.PrintDlgActor+PrintDlgParameterSetConvert", true), 0, 546);

            HslPrinter printer = printers.FindPrinter("Office printer");
            Assert.Equal(0u, printer.GetStatus());
            printers.SetActivePrinter(printer.GetPrinterName());
            Assert.True(frame.IsValidActivePrinter());

            var defaults = new TalretecParameterSet(546);
            using (TalretecAction action = HslActionManager.GetInstance().CreateAction(frame.GetMarker(), HslAID.HSLAID_PRINT))
                Assert.True(action.GetDefault(defaults));
            TalretecParameterSet dlg = converter.ToDlgSet(defaults);
            Assert.Equal("Office printer", dlg.GetString(D.PrinterName));
            dlg.SetUInt(D.PrintRangeType, 2u);
            dlg.SetString(D.Range, "2-3");
            Assert.True(Run(frame, HslAID.HSLAID_PRINT, converter.ToEngineSet(dlg)));
            Assert.Equal(new[] { 2, 3 }, StandInState.Get<List<int>>(printers, "PrintJob", "Office printer"));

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
