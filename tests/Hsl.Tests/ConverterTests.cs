/*
 * Exercises the parameter-set converters that dialog actors use to move values between an engine
 * set and a dialog set. ToDlgSet fills a dialog set, stamped with the dialog set id, from an
 * engine set; ToEngineSet does the reverse and stamps the engine set id. Make and the two inline
 * lookups load each converter by its nested type name from the program's assembly and construct it
 * with those two ids, plus a boolean for some actors. DlgItem resolves a dialog's item number by
 * name from that dialog's ItemId enum. Each case writes known values on one side, converts them,
 * and reads them on the other side, sometimes going all the way back.
 */
using System;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hsl.Tests
{
    /// <summary>
    /// Dialog parameter-set converters of the dialog actors: they carry the engine's items into
    /// the dialog's set and back. They are private to their actors, so they are made by name.
    /// </summary>
    public class ConverterTests
    {
        /// <summary>
        /// The '+' joins an outer type and its nested converter in the reflection name. Passing
        /// true makes GetType throw when the name no longer resolves, so a renamed actor fails
        /// loudly instead of yielding null. The two ids go to the converter's constructor in this
        /// order, dialog set first.
        /// </summary>
        private static IParameterSetConverter Make(string actor, string converter, int dlgSetId, int engineSetId)
        {
            Type type = typeof(Hsl.HslCommandParser).Assembly.GetType(actor + "+" + converter, true);
            return (IParameterSetConverter)Activator.CreateInstance(type, dlgSetId, engineSetId);
        }

        [Fact]
        public void Document_security_carries_the_encryption_type_both_ways()
        {
            IParameterSetConverter converter = Make("Hsl.Actor.File.DocSecurityDlgActor", "DocSecurityDlgParameterSetConvert", 0, 77);
            TalretecParameterSet engine = new TalretecParameterSet(77);
            // Encryption type 2 on the engine side should show up in the dialog under the item
            // named UpdateLink and come back unchanged.
            engine.SetInt(TalretecParameterSetModule.Const.D.EncryptType, 2);

            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            // The converted set carries the converter's dialog id 0, not the engine set's 77; the
            // reverse conversion stamps 77 again.
            Assert.Equal(0, dlg.GetSetID());
            Assert.Equal(2, dlg.GetInt(Talretec.Office.Dlg.Rtf_Dlg.D.UpdateLink));

            TalretecParameterSet back = converter.ToEngineSet(dlg);
            Assert.Equal(77, back.GetSetID());
            Assert.Equal(2, back.GetInt(TalretecParameterSetModule.Const.D.EncryptType));
        }

        [Fact]
        public void Items_missing_on_one_side_stay_missing_on_the_other()
        {
            IParameterSetConverter converter = Make("Hsl.Actor.File.DocSecurityDlgActor", "DocSecurityDlgParameterSetConvert", 0, 77);
            // An engine set with no encryption item yields a dialog set without that item, and
            // converting it back adds nothing, so neither direction invents a default value.
            TalretecParameterSet dlg = converter.ToDlgSet(new TalretecParameterSet(77));
            Assert.False(dlg.ItemExist(Talretec.Office.Dlg.Rtf_Dlg.D.UpdateLink));
            Assert.False(converter.ToEngineSet(dlg).ItemExist(TalretecParameterSetModule.Const.D.EncryptType));
        }

        [Fact]
        public void The_html_title_is_copied_only_when_present()
        {
            IParameterSetConverter converter = Make("Hsl.Actor.File.SaveHtmlTitleDlgActor", "SaveHtmlTitleDlgParameterSetConvert", 0, 5);
            TalretecParameterSet engine = new TalretecParameterSet(5);
            // The title lives under one id in the engine set and under another in the dialog set,
            // and both directions copy the string as it is.
            engine.SetString((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamHtmlPageTitle, "Quarterly review");

            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal("Quarterly review", dlg.GetString((int)Hsl.Define.HDSet.eHDSetId.eHwpParamHtmlPageTitle));
            Assert.Equal("Quarterly review", converter.ToEngineSet(dlg).GetString((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamHtmlPageTitle));
            // An empty dialog set converts to an engine set with no title item, rather than one
            // holding an empty string.
            Assert.False(converter.ToEngineSet(new TalretecParameterSet(0)).ItemExist((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamHtmlPageTitle));
        }

        [Fact]
        public void A_section_rename_shows_every_section_name_and_hands_back_only_the_new_name()
        {
            IParameterSetConverter converter = Make("Hsl.Actor.Edit.SectionRenameDlgActor", "SectionRenameDlgParameterSetConvert", 0, 592);
            TalretecParameterSet engine = new TalretecParameterSet(0);
            TalretecParameterArray names = new TalretecParameterArray(2);
            names.SetString(0, "Intro");
            names.SetString(1, "Results");
            // The engine side carries the current section name at 16384 and the array of all names
            // at 16385.
            engine.SetString(16384, "Results");
            engine.SetItemArray(16385, names);

            // The dialog's items: 0 the section's name (IDC_SectionName), 1 every name (IDC_SectionNames).
            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal("Results", dlg.GetString(0));
            Assert.Equal("Intro", dlg.GetItemArray(1).GetString(0));

            // Only the edited name travels back: the returned set uses the converter's engine id
            // 592, holds the new name at 16384 and has no name array.
            dlg.SetString(0, "Summary");
            TalretecParameterSet back = converter.ToEngineSet(dlg);
            Assert.Equal(592, back.GetSetID());
            Assert.Equal("Summary", back.GetString(16384));
            Assert.False(back.ItemExist(16385));
        }

        /// <summary>
        /// Save PDF settings: the range, target, hidden-slide and quality choices the dialog's
        /// controls write reach the engine's PDF setting set, and come back when it opens again.
        /// </summary>
        [Fact]
        public void The_pdf_settings_choices_reach_the_engine_and_come_back()
        {
            IParameterSetConverter converter = Make("Hsl.Actor.File.SavePDFSettingDlgActor", "SavePDFSettingDlgParameterSetConvert", 0, 9);
            // Item numbers copied as constants from the dialog's ItemId enum, so a change to that
            // enum must be mirrored here.
            const int SaveRange = 0, SaveTarget = 4, PrintHiddenSlide = 5, SaveQuality = 13;   // SavePDFSettingDlg.ItemId
            TalretecParameterSet dlg = new TalretecParameterSet(0);
            dlg.SetUInt(SaveRange, 6, 4);
            dlg.SetUInt(SaveTarget, 6, 3);
            dlg.SetUInt(PrintHiddenSlide, 6, 1);
            dlg.SetUInt(SaveQuality, 8, 2);

            // ToEngineSet nests the PDF choices in a sub-set stored under HWPParam_PdfSaveSetting:
            // range 4 lands in the page-range item and target 3 in the print-type item.
            TalretecParameterSet engine = converter.ToEngineSet(dlg);
            TalretecParameterSet pdf = engine.GetItemSet((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HWPParam_PdfSaveSetting);
            Assert.Equal(4, pdf.GetUInt((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfUsePageRange));
            Assert.Equal(3, pdf.GetUInt((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfPrintType));

            // Converting that engine set back reads the same sub-set, so target 3, hidden slides 1
            // and quality 2 reappear under their dialog items.
            TalretecParameterSet back = converter.ToDlgSet(engine);
            Assert.Equal(3, back.GetUInt(SaveTarget));
            Assert.Equal(1, back.GetUInt(PrintHiddenSlide));
            Assert.Equal(2, back.GetUInt(SaveQuality));
        }

        private static int DlgItem(string dialog, string item)
        {
            // Finds the nested ItemId enum of the named dialog and parses the item name, so the
            // numbers stay in step with the dialog's own enum. An unknown dialog throws from
            // GetType, and an unknown item throws from Enum.Parse.
            return (int)Enum.Parse(typeof(Hsl.HslCommandParser).Assembly.GetType("Hsl.Dlg." + dialog + "+ItemId", true), item);
        }

        /// <summary>
        /// Setup show: the stamps chosen in the dialog's two stamp lists reach the engine's stamp set, and the
        /// slide range its spins give reaches the engine for the from-to range radio.
        /// </summary>
        [Fact]
        public void The_setup_show_stamps_and_range_reach_the_engine()
        {
            Type type = typeof(Hsl.HslCommandParser).Assembly.GetType("Hsl.Actor.SlideShow.SetupShowDlgActor+SetupShowDlgParameterSetConvert", true);
            // This converter's constructor takes a third, boolean argument, so it is built here
            // rather than through Make.
            var converter = (IParameterSetConverter)Activator.CreateInstance(type, 0, 571, false);
            TalretecParameterSet dlg = new TalretecParameterSet(0);
            dlg.SetInt(DlgItem("SetupShowDlg", "IDC_Stamp1List"), 4, 4);
            dlg.SetInt(DlgItem("SetupShowDlg", "IDC_Stamp2List"), 4, 7);
            dlg.SetInt(DlgItem("SetupShowDlg", "IDC_SymmetryAll"), 4, 1);
            dlg.SetInt(DlgItem("SetupShowDlg", "IDC_StartSpin"), 4, 2);
            dlg.SetInt(DlgItem("SetupShowDlg", "IDC_EndSpin"), 4, 5);

            // The two stamp choices, 4 and 7, go into a sub-set under the stamp-position id, at
            // 16385 and 16386. The spin values 2 and 5 stay in the top-level set as the range
            // start and end.
            TalretecParameterSet engine = converter.ToEngineSet(dlg);
            TalretecParameterSet stamps = engine.GetItemSet((int)Hsl.Define.HslDef.SlideShowIds.IDC_SHOW_STAMP_POSITION);
            Assert.Equal(4, stamps.GetInt(16385));
            Assert.Equal(7, stamps.GetInt(16386));
            Assert.Equal(2, engine.GetInt((int)Hsl.Define.HslDef.SlideShowIds.IDC_RANGE_START_INDEX));
            Assert.Equal(5, engine.GetInt((int)Hsl.Define.HslDef.SlideShowIds.IDC_RANGE_END_INDEX));
        }

        /// <summary>
        /// Setup theme show: the dialog opens on the engine's theme show, the number its lists select
        /// (SetupThemeShowDlg.SelectTypeList) and hand back on OK, and on its document-transition check. The
        /// other way reaches the frame's sound list (WPF) and is followed through the code.
        /// </summary>
        [Fact]
        public void The_dialog_opens_on_the_engines_theme_show()
        {
            IParameterSetConverter converter = Make("Hsl.Actor.SlideShow.SetupThemeShowDlgActor", "SetupThemeShowDlgParameterSetConvert", 0, 572);
            TalretecParameterSet engine = new TalretecParameterSet(572);
            // The engine holds theme show 6 and setup type 0.
            engine.SetUInt(HslAppModule.ParameterSetId_AutorunId.Id, 8, 6);
            engine.SetInt(HslAppModule.ParameterSetId_AutorunId.SetupType, 4, 0);

            // The dialog shows theme show 6 under IDC_ThemeShowID, and setup type 0 becomes 1
            // under IDC_UseTransitionSetDocument.
            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal(6, dlg.GetUInt(DlgItem("SetupThemeShowDlg", "IDC_ThemeShowID")));
            Assert.Equal(1, dlg.GetInt(DlgItem("SetupThemeShowDlg", "IDC_UseTransitionSetDocument")));
        }

        /// <summary>
        /// Options and Save options: the embedded-font check the user sets (Options' IDC_EmbeddedFontSaveEnable,
        /// Save options' item 12) reaches the engine's file option 16399 on OK.
        /// </summary>
        [Fact]
        public void Both_options_dialogs_hand_the_embedded_font_check_back()
        {
            Type type = typeof(Hsl.HslCommandParser).Assembly.GetType("Hsl.Actor.Tool.ConfigDlgActor+ConfigDlgParameterSetConvert", true);
            // The options converter also takes a boolean third argument. Its file-options step is
            // the non-public ToEngineSetFile, called by reflection with the dialog set and an
            // engine set to write into.
            object options = Activator.CreateInstance(type, 0, 563, false);
            TalretecParameterSet dlg = new TalretecParameterSet(0);
            dlg.SetUInt(DlgItem("ConfigDlg", "IDC_EmbeddedFontSaveEnable"), 6, 1);
            TalretecParameterSet engine = new TalretecParameterSet(563);
            type.GetMethod("ToEngineSetFile", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(options, new object[] { dlg, engine });
            // The check ends up as 1 at item 16399 of the sub-set stored under 16385.
            Assert.Equal(1, engine.GetItemSet(16385).GetUInt(16399));

            IParameterSetConverter save = Make("Hsl.Actor.Tool.SaveConfigDlgActor", "SaveConfigDlgParameterSetConvert", 0, 563);
            // Save options are checked by a full round trip: a file sub-set with id 559 holding 1
            // at 16399 goes to the dialog and back, and the value must survive both conversions.
            TalretecParameterSet file = new TalretecParameterSet(559);
            file.SetUInt(16399, 6, 1);
            engine = new TalretecParameterSet(563);
            engine.SetItemSet(16385, file);
            Assert.Equal(1, save.ToEngineSet(save.ToDlgSet(engine)).GetItemSet(16385).GetUInt(16399));
        }
    }
}
