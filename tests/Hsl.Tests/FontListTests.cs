using System;
using System.Collections.Generic;
using System.IO;
using HslAppModule;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// The font lists the presentation program fills from the engine: the size lists of the Font
    /// and Para dialogs (FontParaDlg.InitFontSizeCombo) and of the Edit tab (FormatCommandUpdater's
    /// size combo), and Format > Font changer's lists (FontChangerDlg.InitCurrentFontComboCtrl,
    /// InitNewFontComboCtrl) with its Replace, whose set FontChangerDlgActor's converter makes.
    /// </summary>
    public class FontListTests : IDisposable
    {
        private readonly HslFrameProxy proxy = HslAppProxy.GetInstance().CreateNewFrame();

        public void Dispose()
        {
            HslAppProxy.GetInstance().DestroyFrame(proxy);
        }

        [Fact]
        public void The_font_dialogs_and_the_edit_tabs_size_list_offer_the_usual_point_sizes()
        {
            proxy.NewDocument();
            List<int> dialog = proxy.GetTextFontHelper().GetDefaultFontSizes();
            Assert.Equal(new[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 32, 36, 40, 44, 48, 54, 60, 66, 72, 80, 88, 96 }, dialog);
            Assert.Equal(dialog, proxy.GetUIHelper().GetFontSizes("Georgia"));
        }

        /// <summary>
        /// Home's font box (FontNameComboActor's set and action) and size box (FontSizeComboActor's)
        /// give the selected text box Georgia at 18 pt, which their updaters read back (the size in
        /// its list's units); before, the size box shows none.
        /// </summary>
        [Fact]
        public void The_font_and_size_boxes_give_the_selected_text_box_a_face_and_size_they_show()
        {
            proxy.NewDocument();
            HslUIHelper helper = proxy.GetUIHelper();
            Func<int, TalretecParameterSet, bool> execute = (id, set) => { using (TalretecAction action = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), id)) return action.Execute(set); };
            Assert.True(execute(Shared.Table["InsertTextBox"], null));
            Assert.False(helper.GetValue(Shared.Table["FontSizeCombo"]).Key);

            TalretecParameterSet face = helper.GetTextFontFaceNameSet("Georgia");
            Assert.True(execute(Shared.Table["FontNameCombo"], face));
            face.Dispose();
            var size = new TalretecParameterSet(619);
            size.SetFloat(16395, 10, 18f);
            Assert.True(execute(Hsl.Define.HslAID.HSLAID_SET_TEXT_FONT_SIZE, size));
            Assert.Equal(("Georgia", "Georgia"), (helper.GetCurrentFontFaceName(), proxy.GetMarker().GetCurrentFontFaceName()));
            KeyValuePair<bool, float> shown = helper.GetValue(Shared.Table["FontSizeCombo"]);
            Assert.Equal((true, 18f), (shown.Key, Talretec.Office.Util.UnitConverter.LogicalToPt(shown.Value, 914400)));
        }

        /// <summary>
        /// A presentation whose title is set in Georgia and whose body text takes the theme's body
        /// font (+mn-lt): the current-font list holds the theme's fonts and Georgia; Replace puts
        /// Verdana in Georgia's place, and the saved file keeps it. (The new-font list, the installed
        /// fonts, reads them through WPF, which does not load here.)
        /// </summary>
        [Fact]
        public void The_font_changer_lists_the_presentations_fonts_and_replaces_one_in_the_saved_file()
        {
            string deck = Decks.Write(Decks.Title("Results", "Georgia") + Decks.Body("Sales rose", "+mn-lt"));
            Assert.Equal(0, proxy.OpenDocument(deck, null, false, false, false));
            HslTextFontHelper helper = proxy.GetTextFontHelper();
            Assert.Equal(new[] { "Calibri Light", "Calibri", "Georgia" }, helper.GetDocumentFontTypeFaces());

            Type actor = typeof(HslCommandParser).Assembly.GetType("Hsl.Actor.Format.FontChangerDlgActor+FontChangerDlgParameterSetConvert", true);
            var converter = (IParameterSetConverter)Activator.CreateInstance(actor, 0, 637);
            var dialog = new TalretecParameterSet(0);
            dialog.SetString(2, "Georgia");
            dialog.SetString(1, "Verdana");
            using (TalretecAction replace = HslActionManager.GetInstance().CreateAction(proxy.GetMarker(), Hsl.Define.HslAID.HSLAID_REPLACE_FONT_TYPEFACE))
            {
                Assert.True(replace.Execute(converter.ToEngineSet(dialog)));
            }
            Assert.Equal(new[] { "Calibri Light", "Calibri", "Verdana" }, helper.GetDocumentFontTypeFaces());

            string saved = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pptx");
            Assert.Equal(0, proxy.SaveDocument(saved, true, false));
            Assert.Equal(0, proxy.OpenDocument(saved, null, false, false, false));
            Assert.Contains("Verdana", proxy.GetTextFontHelper().GetDocumentFontTypeFaces());
            File.Delete(deck);
            File.Delete(saved);
        }
    }
}
