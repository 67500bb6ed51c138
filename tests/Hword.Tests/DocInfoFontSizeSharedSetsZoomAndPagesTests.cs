using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Hword.Dlg;
using HwordAppModule;
using Talretec.Frame.Loader;
using Talretec.Office.Dlg;
using Talretec.Office.Dlg.Rtf_Dlg;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.Shared;

namespace Hword.Tests
{
    /// <summary>
    /// Doc info and statistics (DocInfoDlg_HShow reads its items by its own numbers) and the other
    /// dialogs the word processor fills by HwordDlgSetId; Home's font size box
    /// (FontSizeComboUpdater); the actions that share one set; the View tab's zoom list
    /// (ZoomListUpdater) and the Zoom dialog.
    /// The dialogs, updaters and HwordApp are WPF, which Mono cannot load: their actors' converters
    /// run here, on the engine frame HwordFrame.CreateAction and ExecuteSetAction hand the
    /// command's action to, and the reads they make are made as the code makes them.
    /// </summary>
    public class DocInfoFontSizeSharedSetsZoomAndPagesTests : InTempFolder
    {
        private HwordFrameProxy Open(params string[] lines)
        {
            string path = Path.Combine(folder, "notes.txt");
            File.WriteAllLines(path, lines);
            return Shared.Open(path);
        }

        [Fact]
        public void Doc_info_shows_the_files_path_and_the_texts_counts_and_reopens_on_what_was_typed()
        {
            HwordFrameProxy frame = Open("Minutes of the meeting", "", "Present: Ann and Bob");
            IParameterSetConverter converter = Converter("Hword.Actor.DocInfoDlgActor", "DocInfoDlg");
            TalretecParameterSet dlg = converter.ToDlgSet(Defaults(frame, "DocInfoDlg"));
            // DocInfoDlgActor.OnUpdateDlgSet writes the document's file.
            dlg.SetString(HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_FILEPATH, frame.GetDocument().GetLocalFilePath());
            Assert.Equal(Path.Combine(folder, "notes.txt"), dlg.GetString((long)DocInfoDlg_HShow.ItemId.IDC_Path));

            // Typed in the dialog, then OK: the texts come back where the dialog shows them.
            dlg.SetString((long)DocInfoDlg_HShow.ItemId.IDC_Company, "Acme");
            dlg.SetString((long)DocInfoDlg_HShow.ItemId.IDC_Subject, "Minutes");
            dlg.SetString((long)DocInfoDlg_HShow.ItemId.IDC_Title, "Weekly");
            Assert.True(frame.ExecuteAction(Configured("DocInfoDlg").ActionId, converter.ToEngineSet(dlg)));
            TalretecParameterSet statistics = converter.ToDlgSet(Defaults(frame, "DocStatisticsDlg"));
            Assert.Equal(new[] { "Acme", "Minutes", "Weekly" }, new[] { DocInfoDlg_HShow.ItemId.IDC_Company, DocInfoDlg_HShow.ItemId.IDC_Subject, DocInfoDlg_HShow.ItemId.IDC_Title }
                .Select(id => statistics.GetString((long)id)));
            Assert.Equal(string.Empty, statistics.GetString((long)DocInfoDlg_HShow.ItemId.IDC_Category));

            // Statistics: one page, eight words, 42 characters; two paragraphs hold text.
            Assert.Equal(new[] { 1, 8, 42 }, new[] { DocInfoDlg_HShow.ItemId.IDC_Pages, DocInfoDlg_HShow.ItemId.IDC_Words, DocInfoDlg_HShow.ItemId.IDC_Chars }
                .Select(id => statistics.GetUInt((long)id)));
            Assert.Equal(2, statistics.GetInt(HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_PARA));
            // The status bar's word count (SBPaneWordCountUpdater, a WPF button) reads the same count.
            Assert.Equal(8, frame.GetDocument().GetWordCount(false));
        }

        [Fact]
        public void Doc_statistics_names_the_statistics_tab_of_the_doc_info_dialog()
        {
            // DocStatisticsDlgActor writes 2 (DocInfoDlgActor 0) in the item by which
            // DocInfoDlg_HShow selects its tab, in the layout the framework loads for it.
            Assert.Equal(HwordDlgSetId.HIDP_HWP_DOC_PROPERTIES_TOTAL_SATISTICS, (int)DocInfoDlg_HShow.ItemId.IDC_DocInfoTab);
            using (DlgFileMap map = new DlgFileMap(FrameLayoutTests.Paths.Value))
            {
                XElement tab = FrameLayoutTests.Load(map.GetItem("hshow_doc_info_dlg.xml").GetFullPath()).Descendants()
                    .Single(e => (string)e.Attribute("id") == nameof(DocInfoDlg_HShow.ItemId.IDC_DocInfoTab));
                Assert.Equal(new[] { "Summary", "Author", "Statistics" }, tab.Elements().Select(e => (string)e.Attribute("caption")));
            }
        }

        [Fact]
        public void Print_and_security_carry_the_items_their_dialogs_bind()
        {
            // PrintDlg_HWord binds the range and the copies; OK hands them to the print action.
            TalretecParameterSet print = new TalretecParameterSet(0);
            print.SetString(D.Range, "2-3");
            print.SetUInt(D.NumberOfCopies, (int)TalretecTypeEnum.UInt, 4);
            TalretecParameterSet engine = Converter("Hword.Actor.PrintDlgActor", "PrintDlg").ToEngineSet(print);
            Assert.Equal("2-3", engine.GetString(HwordEngineSetId.HIDP_HWP_PRINT_RANGE));
            Assert.Equal(4, engine.GetInt(HwordEngineSetId.HIDP_HWP_PRINT_COPIES));

            // DocSecurityDlg binds its one choice, which the actor carries both ways.
            IParameterSetConverter security = Converter("Hword.Actor.DocSecurityDlgActor", "DocSecurityDlg");
            TalretecParameterSet choice = new TalretecParameterSet(0);
            choice.SetInt(D.UpdateLink, 1);
            Assert.Equal(1, security.ToDlgSet(security.ToEngineSet(choice)).GetInt(D.UpdateLink));
        }

        /// <summary>
        /// A size typed in Home's size box: FontSizeComboActor runs 55403 on the defaults the action
        /// gives its set (1), the size in points as item 516; the box's updater (FontSizeComboUpdater)
        /// reads it in twips and Font reopens on it. The box is WPF.
        /// </summary>
        [Fact]
        public void A_size_typed_in_the_size_box_is_the_size_the_box_and_the_font_dialog_show()
        {
            HwordFrameProxy frame = Open("Text");
            TalretecParameterSet size = new TalretecParameterSet(1);
            Assert.True(frame.CreateAction(55403).GetDefault(size));
            size.SetFloat(516, 10, 12f);
            Assert.True(frame.ExecuteAction(55403, size));
            Assert.Equal(240, frame.GetUIHelper().GetCurrentFontSize());
            Assert.Equal(12f, Converter("Hword.Actor.Format.FontDlgActor", "FontDlg").ToDlgSet(Defaults(frame, "FontDlg")).GetFloat(1));
        }

        [Fact]
        public void The_actions_of_one_set_read_what_each_of_them_wrote_on_the_document()
        {
            HwordFrameProxy frame = Open("Text");
            int bold = Configured("Bold").ActionId, italic = Configured("Italic").ActionId;
            // Home's checks: HwordUpdater._OnUpdateCheck asks UpdateAction for their action.
            Func<HwordFrameProxy, int, bool> check = (on, id) =>
            {
                bool isEnabled = false, isChecked = false;
                return HwordActionManager.GetInstance().UpdateAction(null, null, on.GetDocument(), id, ref isEnabled, ref isChecked) && isChecked;
            };
            // Font (FontDlgActor's converter: item 1 is the engine's 516) opens on the document's 10 pt;
            // 14 pt and Bold (item 12), OK: the size box's updater (FontSizeComboUpdater, WPF) reads
            // 14 pt in twips, the Bold check is on.
            IParameterSetConverter font = Converter("Hword.Actor.Format.FontDlgActor", "FontDlg");
            TalretecParameterSet dlg = font.ToDlgSet(Defaults(frame, "FontDlg"));
            Assert.Equal(10f, dlg.GetFloat(1));
            dlg.SetFloat(1, 10, 14f);
            dlg.SetInt((int)FontDlg.ItemId.IDC_BUTTON_Bold, 1);
            Assert.True(frame.ExecuteAction(Configured("FontDlg").ActionId, font.ToEngineSet(dlg)));
            Assert.Equal(280, frame.GetUIHelper().GetCurrentFontSize());
            Assert.Equal(new[] { true, false }, new[] { check(frame, bold), check(frame, italic) });

            // Bold and Italic pressed (HwordActor.OnExecute runs their action without a set): Font
            // reopens with Italic alone; the other document has neither.
            Assert.True(frame.ExecuteAction(bold, null) && frame.ExecuteAction(italic, null));
            // And the underline list's item 2.
            var pick = Call<TalretecParameterSet>(new Hword.Actor.Format.UnderlineListActor(), "OnGetParameterSet", 0, 2);
            Assert.True(frame.ExecuteAction(Configured("UnderlineList").ActionId, pick));
            dlg = font.ToDlgSet(Defaults(frame, "FontDlg"));
            Assert.Equal(new[] { 0, 1, pick.GetInt(520), pick.GetInt(520) }, new[] { dlg.GetInt((int)FontDlg.ItemId.IDC_BUTTON_Bold), dlg.GetInt((int)FontDlg.ItemId.IDC_BUTTON_Italic),
                dlg.GetInt((int)FontDlg.ItemId.IDC_COMBO_UnderlineList), (int)frame.GetUIHelper().GetCurrentUnderlineIndex() });
            Assert.Equal(new[] { false, true, false }, new[] { check(frame, bold), check(frame, italic), check(Open("Other"), italic) });
            // No underline is the None that Underline and the colour list turn on.
            Assert.Equal(UnderLineType.None, Open("Other").GetUIHelper().GetCurrentUnderlineIndex());
        }

        /// <summary>
        /// The zoom as the program shows it: ZoomListUpdater's display mode and rate (the engine
        /// site's), the Zoom dialog's percent (its actor's converter) and the status bar slider's
        /// (StatusBarSliderUpdater, from action 54018's set).
        /// </summary>
        private static int[] Zoom(HwordFrameProxy frame)
        {
            CHwordEngineSiteProxy site = new CHwordEngineSiteProxy();
            int mode = 0, rate = 0;
            site.GetProperty((uint)HwordDocumentPropID.DISPLAY_MODE, ref mode);
            site.GetProperty((uint)HwordDocumentPropID.ZOOMRATE, ref rate);
            Type converter = typeof(HwordApp).Assembly.GetType("Hword.Actor.View.ZoomDlgActor+ZoomDlgParameterSetConverter", true);
            IParameterSetConverter zoom = (IParameterSetConverter)Activator.CreateInstance(converter, Any, null, new object[] { 0, Configured("ZoomDlg").ParameterSetId }, null);
            TalretecParameterSet view = new TalretecParameterSet((int)ParameterType.ID_PT_VIEW);
            Assert.True(HwordActionManager.GetInstance().CreateAction(null, null, frame.GetDocument(), 54018).GetDefault(view));
            return new[] { mode, rate, (int)zoom.ToDlgSet(Defaults(frame, "ZoomDlg")).GetFloat(1), (int)Math.Round(view.GetFloat(HwordViewParameter.HWORD_PARAM_VIEW_ZOOM_RATIO) * 100) };
        }

        /// <summary>
        /// A pick in the zoom list: the set ZoomListActor.OnRun runs (its Combo is WPF), a fit with no ratio.
        /// </summary>
        private static void Pick(HwordFrameProxy frame, int fit, float ratio)
        {
            TalretecParameterSet pick = new TalretecParameterSet(41);
            pick.SetUInt(512, 8, fit);
            pick.SetFloat(513, 10, ratio);
            pick.SetUInt(514, 8, fit == 4 ? 0 : 1);
            Assert.True(frame.ExecuteAction(54018, pick));
        }

        [Fact]
        public void The_zoom_list_shows_a_new_documents_100_then_the_pick_and_the_zoom_dialog_reopens_there()
        {
            HwordFrameProxy frame = Open("Text");
            Assert.Equal(new[] { 0, 100, 100, 100 }, Zoom(frame));
            Pick(frame, 0, 2f);
            Assert.Equal(new[] { 0, 200, 200, 200 }, Zoom(frame));
            // Page Width: the width fits at 100%.
            Pick(frame, 2, 0f);
            Assert.Equal(new[] { (int)HwordDispMode.eDM_PageWidth, 100, 100, 100 }, Zoom(frame));

            // Another window, two pages: Many pages fits both at 50%. Each keeps its own zoom, shown
            // again when its window is activated (HwordFrame.FrameWindow_Activated).
            HwordFrameProxy other = Open(Enumerable.Repeat("A line of the minutes.", 60).ToArray());
            Assert.Equal(new[] { 0, 100, 100, 100 }, Zoom(other));
            Pick(other, 4, 0f);
            Assert.Equal(new[] { (int)HwordDispMode.eDM_ReadingMode, 50, 50, 50 }, Zoom(other));
            frame.SetDocument(frame.GetDocument());
            Assert.Equal(new[] { (int)HwordDispMode.eDM_PageWidth, 100, 100, 100 }, Zoom(frame));
        }
    }
}
