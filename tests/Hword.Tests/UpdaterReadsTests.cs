using System.Collections.Generic;
using Hword.Actor.Format;
using Hword.Actor.Page;
using Hword.Dlg;
using HwordAppModule;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.Shared;

namespace Hword.Tests
{
    /// <summary>
    /// What the updaters that run on every update with a document open read from the engine: the
    /// Home font box (FontNameComboUpdater), the Insert tab's form field items
    /// (ShowForm*DlgUpdater.OnVisible) and Layout's hyphenation checks (Hyphenation*Updater). The
    /// updaters reach the WPF frame, which Mono cannot load, so their reads are made here on the
    /// engine frame HwordFrame hands them.
    /// </summary>
    public class UpdaterReadsTests
    {
        private sealed class FontActor : FontDlgActor
        {
            public FontActor(int setId)
            {
                SetId = setId;
            }

            public IParameterSetConverter Converter => OnCreateParameterSetConverter();
        }

        private sealed class HyphenationActor : HyphenationDlgActor
        {
            public HyphenationActor(int setId)
            {
                SetId = setId;
            }

            public IParameterSetConverter Converter => OnCreateParameterSetConverter();
        }

        [Fact]
        public void The_font_box_shows_the_face_at_the_insertion_point_and_the_one_the_font_dialog_sets()
        {
            HwordFrameProxy frame = Document();
            // FontNameComboUpdater.OnUpdate: the combo's text, then its Length for the type icon.
            Assert.Equal("Times New Roman", frame.GetUIHelper().GetCurrentFont());

            // Home > Font: the face picked in the dialog's font list, then OK.
            HwordCommand font = Configured("FontDlg");
            IParameterSetConverter converter = new FontActor(font.ParameterSetId).Converter;
            TalretecParameterSet engine = new TalretecParameterSet(font.ParameterSetId);
            Assert.True(frame.CreateAction(font.ActionId).GetDefault(engine));
            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal("Times New Roman", dlg.GetString((int)FontDlg.ItemId.IDC_COMBO_FontName));
            dlg.SetString((int)FontDlg.ItemId.IDC_COMBO_FontName, "Arial");
            engine.Merge(converter.ToEngineSet(dlg));
            Assert.True(frame.ExecuteAction(font.ActionId, engine));
            Assert.Equal("Arial", frame.GetUIHelper().GetCurrentFont());

            Assert.Equal(string.Empty, new HwordFrameProxy().GetUIHelper().GetCurrentFont());
        }

        [Fact]
        public void The_form_field_items_show_none_where_the_selection_holds_no_form_field()
        {
            HwordMarkerProxy marker = Document().GetDocument().GetMarker();
            // ShowFormCheckBoxDlgUpdater shows its item for 0, ShowFormDDListDlgUpdater for 1,
            // ShowFormTextInputDlgUpdater for 2.
            int type = (int)marker.GetFFDataType();
            Assert.DoesNotContain(type, new[] { 0, 1, 2 });
            Assert.False(marker.IsFormFieldExists());
        }

        [Fact]
        public void The_hyphenation_checks_show_the_documents_automatic_hyphenation()
        {
            HwordFrameProxy frame = Document();
            int item = (int)ParameterItemType.PI_DO_AUTO_HYPHENATION;
            // HyphenationNoneUpdater and HyphenationAutoUpdater: an absent item counts as 0, None.
            TalretecParameterSet properties = frame.GetDocument().GetMarker().GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().GetDocPropertiesSet();
            Assert.False(properties.ItemExist(item));

            // Layout > Hyphenation: "Automatically hyphenate" checked, then OK.
            HwordCommand hyphenation = Configured("HyphenationDlg");
            TalretecParameterSet dlg = new TalretecParameterSet(0);
            dlg.SetInt((int)HyphenationDlg.ItemId.IDC_AutoHyphenation, 5, 1);
            Assert.True(frame.ExecuteAction(hyphenation.ActionId, new HyphenationActor(hyphenation.ParameterSetId).Converter.ToEngineSet(dlg)));
            properties = frame.GetDocument().GetMarker().GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().GetDocPropertiesSet();
            Assert.Equal(1, properties.GetUInt(item));

            // Layout > Hyphenation > None: HyphenationNoneActor writes item 512 = 0 on its command's set.
            HwordCommand none = Configured("HyphenationNone");
            TalretecParameterSet off = new TalretecParameterSet(none.ParameterSetId);
            off.SetInt(512, 2, 0);
            Assert.True(frame.ExecuteAction(none.ActionId, off));
            Assert.Equal(0, properties.GetUInt(item));

            Assert.False(Document().GetDocument().GetMarker().GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().GetDocPropertiesSet().ItemExist(item));
        }

        /// <summary>
        /// Members the program loops over or reads unchecked answer empty when the engine keeps
        /// nothing; those whose null the program takes for "none" stay null.
        /// </summary>
        [Fact]
        public void Lists_and_texts_kept_by_no_one_are_empty_and_none_stays_none()
        {
            HwordMarkerProxy marker = Document().GetDocument().GetMarker();
            // ReviewersButtonUpdater and AllReviewersActor take the list's Length.
            Assert.Equal(string.Empty, marker.GetTrackChangeAuthorList());
            Assert.Empty(marker.GetAllMailMergeColumnNames());
            Assert.IsType<List<string>>(new HwordSpellingHelper(Document()).GetSuggestionWordList());
            Assert.Empty(new HwordSpellingHelper(Document()).GetSuggestionWordList());

            // BasicAction converts Hangul until the marker gives none; the translate pane disables
            // its combos while the service gives no languages.
            Assert.Null(marker.GetCurrentHangul(false));
            Assert.Null(new HwordTranslateManagerProxy().GetDocumentLanguage());
            Assert.Null(new HwordTranslateManagerProxy().GetTranslateLanguage(0));
        }
    }
}
