using System;
using System.IO;
using System.Linq;
using System.Reflection;
using HwordAppModule;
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
        private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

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
        /// Font (FontDlgActor's converter: item 1 is the engine's 516) opens on the document's 10 pt;
        /// 14 pt chosen is what the size box's updater (FontSizeComboUpdater, WPF) reads, in twips.
        /// </summary>
        [Fact]
        public void The_font_dialog_opens_on_the_documents_size_and_sets_the_size_the_box_shows()
        {
            HwordFrameProxy frame = Open("Text");
            IParameterSetConverter converter = Converter("Hword.Actor.Format.FontDlgActor", "FontDlg");
            TalretecParameterSet dlg = converter.ToDlgSet(Defaults(frame, "FontDlg"));
            Assert.Equal(10f, dlg.GetFloat(1));
            dlg.SetFloat(1, 10, 14f);
            Assert.True(frame.ExecuteAction(Configured("FontDlg").ActionId, converter.ToEngineSet(dlg)));
            Assert.Equal(280, frame.GetUIHelper().GetCurrentFontSize());
        }

        [Fact]
        public void The_actions_of_one_set_read_what_each_of_them_wrote_on_the_document()
        {
            HwordFrameProxy frame = Open("Text");
            TalretecParameterSet font = Defaults(frame, "FontDetailsDlg");
            font.SetString(514, "Courier New");
            Assert.True(frame.ExecuteAction(Configured("FontDetailsDlg").ActionId, font));
            Assert.Equal("Courier New", frame.GetUIHelper().GetCurrentFont());

            TalretecParameterSet margins = Defaults(frame, "MarginUserDefineDlg");
            margins.SetInt(514, 2000);
            Assert.True(frame.ExecuteAction(Configured("MarginUserDefineDlg").ActionId, margins));
            Assert.Equal(new[] { 2000, 2000 }, new[] { Defaults(frame, "SetupPaperDlg").GetInt(514), Defaults(frame, "PageMarginDlg").GetInt(514) });

            // HyphenationDlgActor's Auto: the set with item 512 on.
            TalretecParameterSet hyphenation = Defaults(frame, "HyphenationAuto");
            hyphenation.SetInt(512, 1);
            Assert.True(frame.ExecuteAction(Configured("HyphenationAuto").ActionId, hyphenation));
            Assert.Equal(1, Defaults(frame, "HyphenationDlg").GetInt(512));

            HwordFrameProxy other = Open("Other");
            Assert.Equal(new[] { 1440, 0 }, new[] { Defaults(other, "SetupPaperDlg").GetInt(514), Defaults(other, "HyphenationDlg").GetInt(512) });
        }

        /// <summary>
        /// What ZoomListUpdater reads and selects: a fit mode's entry, else the rate's.
        /// </summary>
        private static string ZoomList()
        {
            CHwordEngineSiteProxy site = new CHwordEngineSiteProxy();
            int mode = 0, rate = 0;
            site.GetProperty((uint)HwordDocumentPropID.DISPLAY_MODE, ref mode);
            site.GetProperty((uint)HwordDocumentPropID.ZOOMRATE, ref rate);
            return mode == (int)HwordDispMode.eDM_PageWidth ? "Page Width" : mode == (int)HwordDispMode.eDM_Page ? "Whole Page" : rate + "%";
        }

        [Fact]
        public void The_zoom_list_shows_a_new_documents_100_then_the_pick_and_the_zoom_dialog_reopens_there()
        {
            HwordFrameProxy frame = Open("Text");
            Assert.Equal("100%", ZoomList());

            // ZoomListActor's set for 200% (index 6), then for Page Width (index 1, the width's fit).
            TalretecParameterSet pick = new TalretecParameterSet(41);
            pick.SetUInt(512, 8, 0);
            pick.SetFloat(513, 10, 2f);
            pick.SetUInt(514, 8, 1);
            Assert.True(frame.ExecuteAction(54018, pick));
            Assert.Equal("200%", ZoomList());
            Type converter = typeof(HwordApp).Assembly.GetType("Hword.Actor.View.ZoomDlgActor+ZoomDlgParameterSetConverter", true);
            IParameterSetConverter zoom = (IParameterSetConverter)Activator.CreateInstance(converter, Instance, null, new object[] { 0, Configured("ZoomDlg").ParameterSetId }, null);
            Assert.Equal(200f, zoom.ToDlgSet(Defaults(frame, "ZoomDlg")).GetFloat(1));
            // The status bar's zoom button and slider read the zoom action's set (ZoomDlgUpdater).
            TalretecParameterSet view = new TalretecParameterSet(33);
            Assert.True(HwordActionManager.GetInstance().CreateAction(null, null, frame.GetDocument(), 54018).GetDefault(view));
            Assert.Equal(2f, view.GetFloat(HwordViewParameter.HWORD_PARAM_VIEW_ZOOM_RATIO));

            pick.SetUInt(512, 8, 2);
            pick.SetFloat(513, 10, 0f);
            Assert.True(frame.ExecuteAction(54018, pick));
            Assert.Equal("Page Width", ZoomList());

            Open("Other");
            Assert.Equal("100%", ZoomList());
        }
    }
}
