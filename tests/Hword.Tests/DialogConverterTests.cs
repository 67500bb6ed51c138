/*
 * Checks the dialog actors' converters, which move values item by item between the engine's
 * parameter set and the dialog's, as HwordDlgActor.OnPopup runs them around a dialog. Some
 * converters are private nested classes or sit behind protected members. The tests either create
 * these by reflection or subclass the actor to expose its steps. Round trips go through
 * HwordFrameProxy in order: GetDefault fills the engine set, the converter makes the dialog set,
 * and the test sets items as the dialog would. The converted set is then merged back and executed,
 * and a fresh GetDefault shows what the engine kept.
 */
using System;
using System.Linq;
using System.Reflection;
using Hword.Dlg;
using HwordAppModule;
using HwordDefine;
using HwordDefine.DlgDef;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hword.Tests
{
    /// <summary>
    /// The dialog actors' parameter-set converters (what HwordDlgActor.OnPopup runs between the
    /// engine's set and the dialog's), checked against the item ids the dialogs read.
    /// </summary>
    public class DialogConverterTests
    {
        /// <summary>
        /// The converter the actor's OnCreateParameterSetConverter creates (its private nested
        /// class), made with the dialog set id 0 the actor passes; the actor type itself has a
        /// field of the WPF dialog's type, which Mono cannot always load.
        /// </summary>
        private static IParameterSetConverter ConverterOf(string actorName, string converterName)
        {
            // Reflection names a nested type Outer+Inner, and passing true makes a missing type
            // throw instead of returning null.
            Type type = typeof(HwordApp).Assembly.GetType(actorName + "+" + converterName, true);
            // The binding flags include NonPublic so that a private constructor is found; the
            // arguments are the two ints 0 and 1.
            return (IParameterSetConverter)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { 0, 1 }, null);
        }

        /// <summary>
        /// ColumnConfigDlgActor's steps on each side of the dialog in HwordDlgActor.OnPopup (its
        /// converter and the preset offset, which are protected).
        /// </summary>
        private sealed class ColumnsActor : Hword.Actor.Page.ColumnConfigDlgActor
        {
            public ColumnsActor(int setId)
            {
                // The command's set id is stored before any converter is created from the actor.
                SetId = setId;
            }

            public TalretecParameterSet ToDlg(TalretecParameterSet engine)
            {
                // Conversion comes first, and OnUpdateDlgSet then works on the dialog set that the
                // converter produced.
                TalretecParameterSet dlg = ((ParameterSetConverter)OnCreateParameterSetConverter()).ToDlgSet(engine);
                OnUpdateDlgSet(dlg);
                return dlg;
            }

            public void ToEngine(TalretecParameterSet dlg, TalretecParameterSet engine)
            {
                // The converted set is merged into the engine set the action filled, and
                // OnUpdateEngineSet then runs on that merged set.
                engine.Merge(((ParameterSetConverter)OnCreateParameterSetConverter()).ToEngineSet(dlg));
                OnUpdateEngineSet(engine);
            }
        }

        [Fact]
        public void Columns_open_on_the_engines_apply_to_choices_and_this_point_forward_reaches_the_engine()
        {
            // Configure gives the command the action id and set id used below.
            HwordCommand command = HwordCommand.Create("ColumnConfigDlg");
            HwordCommandManager.Configure(command);
            HwordFrameProxy frame = new HwordFrameProxy();
            frame.SetDocument(new HwordDocProxy("letter.hwdt"));
            TalretecParameterSet engine = new TalretecParameterSet(command.ParameterSetId);
            // GetDefault fills the engine set that the dialog opens on.
            Assert.True(frame.CreateAction(command.ActionId).GetDefault(engine));

            // What ColumnConfigDlg reads from its set unchecked on its way to OK.
            ColumnsActor actor = new ColumnsActor(command.ParameterSetId);
            TalretecParameterSet dlg = actor.ToDlg(engine);
            TalretecParameterArray applyTo = dlg.GetItemArray((int)ColumnConfigDlg.ItemId.ID_ApplyToList);
            // The apply-to array is read entry by entry by index, and it must include NEW_SECTION.
            Assert.Contains((int)ColumnConfigDlg.ApplyTo.NEW_SECTION, Enumerable.Range(0, applyTo.GetCount()).Select(applyTo.GetInt));
            int columns = dlg.GetInt((int)ColumnConfigDlg.ItemId.IDC_NumberOfColumns);
            // There is one width entry and one spacing entry per column.
            Assert.Equal(columns, dlg.GetItemArray((int)ColumnConfigDlg.ItemId.ID_ColumnWidth).GetCount());
            Assert.Equal(columns, dlg.GetItemArray((int)ColumnConfigDlg.ItemId.ID_ColumnSpacing).GetCount());
            // The maximum width is at least 720 per column, so for example 1440 for two columns.
            Assert.InRange(dlg.GetInt((int)ColumnConfigDlg.ItemId.ID_MaxWidth), 720 * columns, int.MaxValue);
            Assert.Equal(0, dlg.GetInt((int)ColumnConfigDlg.ItemId.IDC_Presets));

            // "This point forward" picked (applyToCombo_Commanding), then OK.
            dlg.SetInt((int)ColumnConfigDlg.ItemId.IDC_ApplyTo, 4, (int)ColumnConfigDlg.ApplyTo.NEW_SECTION);
            actor.ToEngine(dlg, engine);
            Assert.True(frame.ExecuteAction(command.ActionId, engine));
            TalretecParameterSet next = new TalretecParameterSet(command.ParameterSetId);
            Assert.True(frame.CreateAction(command.ActionId).GetDefault(next));
            // Engine item 514 of the next default holds NEW_SECTION, so the choice passed through
            // the converter, OnUpdateEngineSet and ExecuteAction.
            Assert.Equal((int)ColumnConfigDlg.ApplyTo.NEW_SECTION, next.GetInt(514));
        }

        /// <summary>
        /// DocPasswordDlgActor's converter, made on the set id its command gives it.
        /// </summary>
        private sealed class PasswordActor : Hword.Actor.DocPasswordDlgActor
        {
            public PasswordActor(int setId)
            {
                SetId = setId;
            }

            public IParameterSetConverter Converter => OnCreateParameterSetConverter();
        }

        [Fact]
        public void Doc_password_opened_again_keeps_the_documents_passwords_on_OK()
        {
            HwordCommand command = HwordCommand.Create("DocPasswordDlg");
            HwordCommandManager.Configure(command);
            HwordFrameProxy frame = new HwordFrameProxy();
            frame.SetDocument(new HwordDocProxy("letter.hwdt"));
            // The same converter serves both the first and the second opening of the dialog.
            IParameterSetConverter converter = new PasswordActor(command.ParameterSetId).Converter;

            // First time: both passwords typed twice, then OK (HwordDlgActor.OnPopup merges the
            // converted set into the engine's).
            TalretecParameterSet engine = new TalretecParameterSet(command.ParameterSetId);
            Assert.True(frame.CreateAction(command.ActionId).GetDefault(engine));
            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            foreach ((RWPasswordDlg.ItemId id, string text) in new[] { (RWPasswordDlg.ItemId.IDC_RPassword, "open"), (RWPasswordDlg.ItemId.IDC_RPasswordConfirm, "open"),
                (RWPasswordDlg.ItemId.IDC_WPassword, "edit"), (RWPasswordDlg.ItemId.IDC_WPasswordConfirm, "edit") })
            {
                dlg.SetString((long)id, text);
            }
            engine.Merge(converter.ToEngineSet(dlg));
            // Executing the merged set is what stores the passwords that the later GetDefault
            // returns.
            Assert.True(frame.ExecuteAction(command.ActionId, engine));

            // Opened again: each confirm box holds its password, so RWPasswordDlg's pair check
            // passes on OK with nothing retyped, and the engine keeps both.
            TalretecParameterSet again = new TalretecParameterSet(command.ParameterSetId);
            Assert.True(frame.CreateAction(command.ActionId).GetDefault(again));
            dlg = converter.ToDlgSet(again);
            // After conversion, each confirm item matches its password item.
            Assert.Equal("open", dlg.GetString((long)RWPasswordDlg.ItemId.IDC_RPassword));
            Assert.Equal(dlg.GetString((long)RWPasswordDlg.ItemId.IDC_RPassword), dlg.GetString((long)RWPasswordDlg.ItemId.IDC_RPasswordConfirm));
            Assert.Equal(dlg.GetString((long)RWPasswordDlg.ItemId.IDC_WPassword), dlg.GetString((long)RWPasswordDlg.ItemId.IDC_WPasswordConfirm));
            // Nothing is retyped, so the converted set goes back as the dialog received it.
            again.Merge(converter.ToEngineSet(dlg));
            Assert.True(frame.ExecuteAction(command.ActionId, again));
            TalretecParameterSet kept = new TalretecParameterSet(command.ParameterSetId);
            Assert.True(frame.CreateAction(command.ActionId).GetDefault(kept));
            // The open password lands in the engine's open-password item, and the edit password
            // lands in its modify item.
            Assert.Equal("open", kept.GetString(HwordEngineSetId.HIDP_HWP_PASSWORD_PASSWORD_OPEN));
            Assert.Equal("edit", kept.GetString(HwordEngineSetId.HIDP_HWP_PASSWORD_PASSWORD_MODIFY));
        }

        [Fact]
        public void The_paragraph_dialogs_alignment_indents_and_spacing_reach_the_engine()
        {
            IParameterSetConverter converter = ConverterOf("Hword.Actor.Format.ParaDlgActor", "ParaDlgParameterSetConvert");
            TalretecParameterSet dlg = new TalretecParameterSet(0);
            // The alignment item carries an alignID value, and ALIGNMENTRIGHT must become the
            // engine's JC_RIGHT.
            dlg.SetInt((int)ParaDlg.ItemId.IDC_BUTTON_AlignmentLeft, (int)Hword.Actor.Format.ParaDlgActor.alignID.ALIGNMENTRIGHT);
            dlg.SetInt((int)ParaDlg.ItemId.IDC_SPIN_IndentationLeft, 720);
            // With first-line choice 1, the 360 from the first-line spin reaches ID_FirstInd
            // unchanged.
            dlg.SetInt((int)ParaDlg.ItemId.IDC_COMBO_FirstLine, 1);
            dlg.SetInt((int)ParaDlg.ItemId.IDC_SPIN_FirstLineBy, 360);
            dlg.SetInt((int)ParaDlg.ItemId.IDC_SPIN_ParaBefore, 120);
            // A paragraph-after value of -1 ends up in the engine as ID_SpaceAfterLines = 1.
            dlg.SetInt((int)ParaDlg.ItemId.IDC_SPIN_ParaAfter, -1);
            dlg.SetInt((int)ParaDlg.ItemId.IDC_COMBO_LineSpacing, (int)ParaDlg.alineType.LINESPACING_EXACT);
            // Exact spacing maps to SPLS_EXACTLY, and the 300 passes as it stands.
            dlg.SetInt((int)ParaDlg.ItemId.IDC_SPIN_LineSpacing, 300);

            TalretecParameterSet engine = converter.ToEngineSet(dlg);
            Assert.Equal((int)HwordCoreDef.JCValue.JC_RIGHT, engine.GetInt(PsID.ID_JC));
            Assert.Equal(720, engine.GetInt(PsID.ID_LeftInd));
            Assert.Equal(360, engine.GetInt(PsID.ID_FirstInd));
            Assert.Equal(120, engine.GetInt(PsID.ID_SpaceBefore));
            Assert.Equal(1, engine.GetInt(PsID.ID_SpaceAfterLines));
            Assert.Equal((int)HwordCoreDef.SPLINESPACE.SPLS_EXACTLY, engine.GetInt(PsID.ID_RangeRule));
            Assert.Equal(300, engine.GetInt(PsID.ID_LineSpace));

            // Double spacing goes under rule 0, which the converter reads back as multiples of 240
            // (its engine-to-dialog side reaches HwordApp, which Mono cannot load).
            dlg.SetInt((int)ParaDlg.ItemId.IDC_COMBO_LineSpacing, (int)ParaDlg.alineType.LINESPACING_2);
            engine = converter.ToEngineSet(dlg);
            // Double spacing is sent as 2 × 240 = 480, and the spin's 300 is not used.
            Assert.Equal(new[] { 0, 480 }, new[] { engine.GetInt(PsID.ID_RangeRule), engine.GetInt(PsID.ID_LineSpace) });
        }

        /// <summary>
        /// The converter an actor's OnCreateParameterSetConverter creates (protected; the Save PDF
        /// settings actor is a private nested class).
        /// </summary>
        private static IParameterSetConverter ActorConverter(string actorName)
        {
            // actorName may name a nested type with '+', and passing true makes a missing type
            // throw.
            Type type = typeof(HwordApp).Assembly.GetType(actorName, true);
            // OnCreateParameterSetConverter is protected, so it is found with NonPublic and
            // invoked on an instance that CreateInstance may build through a non-public
            // constructor.
            return (IParameterSetConverter)type.GetMethod("OnCreateParameterSetConverter", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Activator.CreateInstance(type, true), null);
        }

        [Fact]
        public void Save_PDF_settings_table_of_contents_and_sort_text_hand_the_dialogs_choices_to_the_engine()
        {
            // Save PDF settings: the typed pages (range 4) and the third quality.
            TalretecParameterSet dlg = new TalretecParameterSet(0);
            dlg.SetUInt((int)SavePDFSettingDlg.ItemId.IDC_SaveRange, 6, 4);
            dlg.SetString((int)SavePDFSettingDlg.ItemId.IDC_Partial, "1-3");
            dlg.SetUInt((int)SavePDFSettingDlg.ItemId.IDC_SaveQuality, 8, 2);
            TalretecParameterSet engine = ActorConverter("Hword.Actor.SaveAsPDFDlgActor+SavePdfSettingActor").ToEngineSet(dlg);
            // Range option 4, the typed pages "1-3" and quality 2 arrive in the engine's PDF items
            // as given.
            Assert.Equal(4, engine.GetUInt(HwordEngineSetId.HIDP_HWP_FILE_SAVE_PDF_PAGERANGEOPTION));
            Assert.Equal("1-3", engine.GetString(HwordEngineSetId.HIDP_HWP_FILE_SAVE_PDF_PAGERANGE));
            Assert.Equal(2, engine.GetUInt(HwordEngineSetId.HIDP_HWP_FILE_SAVE_PDF_QUALITY));

            // Table of contents: the leader combo's choice, not the start spin's value.
            dlg = new TalretecParameterSet(0);
            dlg.SetInt((int)MakeTOCDlg.ItemId.IDC_COMBO_TabLeaderCombo, 4, 3);
            dlg.SetInt((int)MakeTOCDlg.ItemId.IDC_SPIN_StartAt, 4, 2);
            engine = ActorConverter("Hword.Actor.MakeTOCDlgActor").ToEngineSet(dlg);
            // The engine's leader item gets 3 from the combo, not 2 from the start spin.
            Assert.Equal(3, engine.GetInt(ParameterSetId.HPID_TOC_iTabLeader));

            // Sort text: its converter holds the WPF dialog, which Mono cannot load, so the items it
            // reads back are checked against the dialog's: each key's column, order and case.
            Assert.All(new[]
            {
                (PS_PopupSortText.PS_PopupSortText_SortBy, SortTextDlg.ItemId.IDC_COMBO_SortBy1),
                (PS_PopupSortText.PS_PopupSortText_RowSortBy3, SortTextDlg.ItemId.IDC_COMBO_SortBy3),
                (PS_PopupSortText.PS_PopupSortText_RowSortBy2_Sort, SortTextDlg.ItemId.IDC_COMBO_SortType2),
                (PS_PopupSortText.PS_PopupSortText_RowSortBy1_Case, SortTextDlg.ItemId.IDC_RADIO_Ascending1),
                (PS_PopupSortText.PS_PopupSortText_FieldNameArray2, SortTextDlg.ItemId.IDC_COMBO_SortBy2_Content),
            }, p => Assert.Equal((int)p.Item2, p.Item1));
        }

        [Theory]
        [InlineData(0, 0, ChangeTextDirectionDlg.VerticalStatusType.NONE)]
        [InlineData(2, 0, ChangeTextDirectionDlg.VerticalStatusType.VERTICAL)]
        [InlineData(2, 1, ChangeTextDirectionDlg.VerticalStatusType.VERTICAL_COMPRESS)]
        public void Text_direction_reaches_the_dialog_and_comes_back(int valid, int twoInOne, ChangeTextDirectionDlg.VerticalStatusType status)
        {
            // The engine side carries the text range and the two vertical flags, ID_TVaild and
            // ID_TV2In1.
            IParameterSetConverter converter = ConverterOf("Hword.Actor.Format.ChangeTextDirectionDlgActor", "ChangeTextDirectionDlgParameterSetConverter");
            TalretecParameterSet engine = new TalretecParameterSet(1);
            engine.SetString(PsID.ID_TextRange, "AB");
            engine.SetInt(PsID.ID_TVaild, valid);
            engine.SetInt(PsID.ID_TV2In1, twoInOne);

            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal("AB", dlg.GetString((int)ChangeTextDirectionDlg.SetId.Main));
            // Valid 0 gives NONE, and valid 2 gives VERTICAL, or VERTICAL_COMPRESS when the
            // two-in-one flag is 1.
            Assert.Equal((int)status, dlg.GetInt((int)ChangeTextDirectionDlg.ItemId.ID_VerticalStatus));

            TalretecParameterSet back = converter.ToEngineSet(dlg);
            Assert.Equal("AB", back.GetString(PsID.ID_TextRange));
            // On the way back, the same status value is found in engine item 513.
            Assert.Equal((int)status, back.GetInt(513));
        }

        [Fact]
        public void Without_a_text_range_the_dialog_gets_empty_text()
        {
            TalretecParameterSet dlg = ConverterOf("Hword.Actor.Format.ChangeTextDirectionDlgActor", "ChangeTextDirectionDlgParameterSetConverter").ToDlgSet(new TalretecParameterSet(1));
            // A set with no ID_TextRange gives the empty string rather than null, and the status
            // stays NONE.
            Assert.Equal(string.Empty, dlg.GetString((int)ChangeTextDirectionDlg.SetId.Main));
            Assert.Equal((int)ChangeTextDirectionDlg.VerticalStatusType.NONE, dlg.GetInt((int)ChangeTextDirectionDlg.ItemId.ID_VerticalStatus));
        }

        [Fact]
        public void Combined_characters_and_the_remove_choice_reach_the_engine()
        {
            IParameterSetConverter converter = ConverterOf("Hword.Actor.Format.CombineCharDlgActor", "CombineCharDlgParameterSetConvert");
            TalretecParameterSet engine = new TalretecParameterSet(1);
            engine.SetString(PsID.ID_TP2In1MutipleReplace, "ABC");
            engine.SetFloat(PsID.ID_Tv2OfCharSize, 10, 10.5f);

            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal("ABC", dlg.GetString((int)CombineCharDlg.ItemId.IDC_CombineCharEdit));
            // The text and the 10.5 font size reach the dialog's edit box and size combo.
            Assert.Equal(10.5f, dlg.GetFloat((int)CombineCharDlg.ItemId.IDC_FontSizeCombo));

            dlg.SetUInt((int)CombineCharDlg.ItemId.IDC_Remove, 2, 1);
            TalretecParameterSet back = converter.ToEngineSet(dlg);
            Assert.Equal("ABC", back.GetString(PsID.ID_TP2In1MutipleReplace));
            // The remove choice 1 comes back in engine item 515 beside the unchanged text.
            Assert.Equal(1, back.GetUInt(515));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(3)]
        public void Two_lines_in_one_bracket_choice_comes_back_unchanged(int bracket)
        {
            IParameterSetConverter converter = ConverterOf("Hword.Actor.Format.TwoLinesInOneDlgActor", "TwoLinesInOneDlgParameterSetConvert");
            TalretecParameterSet engine = new TalretecParameterSet(1);
            engine.SetString(514, "AB");
            engine.SetInt(512, 5, 1);
            engine.SetInt(513, 5, bracket);

            // Brackets 1 and 3 both survive ToDlgSet followed by ToEngineSet in item 513.
            Assert.Equal(bracket, converter.ToEngineSet(converter.ToDlgSet(engine)).GetInt(513));
        }

        [Fact]
        public void Tab_stops_keep_their_leader_both_ways()
        {
            IParameterSetConverter converter = ConverterOf("Hword.Actor.Format.TabConfigDlgActor", "TabConfigDlgParameterSetConverter");
            TalretecParameterSet engine = new TalretecParameterSet(1);
            TalretecParameterArray tabs = new TalretecParameterArray(2);
            // One tab has no leader and the other has TABLEADER_HEAVY; they sit at 720 and 1440.
            int[] leaders = { 0, (int)HwordCoreDef.TABLEADER.TABLEADER_HEAVY };
            for (int i = 0; i < leaders.Length; i++)
            {
                TalretecParameterSet tab = new TalretecParameterSet(PsID.ID_TABARRAYITEM);
                tab.SetInt(PsID.ID_TAB_POS, 720 * (i + 1));
                tab.SetInt(PsID.ID_TAB_KIND, 1);
                tab.SetInt(PsID.ID_TAB_LEADER, leaders[i]);
                // Each tab is its own set in the array, holding position, kind and leader items.
                tabs.SetItemSet(i, tab);
            }
            // The count is stored beside the array, and the dialog reports it as
            // ID_TAB_STATUS_COUNT.
            engine.SetInt(PsID.ID_TAB_COUNT, 2);
            engine.SetItemArray(PsID.ID_TABARRAY, tabs);

            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal(2, dlg.GetInt((int)TabConfigDlg.ItemId.ID_TAB_STATUS_COUNT));
            TalretecParameterArray dlgTabs = dlg.GetItemArray((int)TabConfigDlg.ItemId.ID_SET_TAB_STATUS_ARRAY);
            Assert.Equal(1440, dlgTabs.GetItemSet(1).GetInt((int)TabConfigDlg.ItemId.ID_TAB_STATUS_POSITION));
            // In the dialog, leader 0 shows as LEAD_NONE and TABLEADER_HEAVY shows as LEAD_UPDOTS.
            Assert.Equal((int)TabConfigDlg.leadID.LEAD_NONE, dlgTabs.GetItemSet(0).GetInt((int)TabConfigDlg.ItemId.ID_TAB_STATUS_LEADER));
            Assert.Equal((int)TabConfigDlg.leadID.LEAD_UPDOTS, dlgTabs.GetItemSet(1).GetInt((int)TabConfigDlg.ItemId.ID_TAB_STATUS_LEADER));

            TalretecParameterArray backTabs = converter.ToEngineSet(dlg).GetItemArray(PsID.ID_TABARRAY);
            Assert.Equal(0, backTabs.GetItemSet(0).GetInt(PsID.ID_TAB_LEADER));
            // The reverse mapping restores 0 and TABLEADER_HEAVY, so each leader survives the full
            // round trip.
            Assert.Equal((int)HwordCoreDef.TABLEADER.TABLEADER_HEAVY, backTabs.GetItemSet(1).GetInt(PsID.ID_TAB_LEADER));
        }
    }
}
