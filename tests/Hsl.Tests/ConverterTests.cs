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
            engine.SetInt(TalretecParameterSetModule.Const.D.EncryptType, 2);

            TalretecParameterSet dlg = converter.ToDlgSet(engine);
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
            TalretecParameterSet dlg = converter.ToDlgSet(new TalretecParameterSet(77));
            Assert.False(dlg.ItemExist(Talretec.Office.Dlg.Rtf_Dlg.D.UpdateLink));
            Assert.False(converter.ToEngineSet(dlg).ItemExist(TalretecParameterSetModule.Const.D.EncryptType));
        }

        [Fact]
        public void The_html_title_is_copied_only_when_present()
        {
            IParameterSetConverter converter = Make("Hsl.Actor.File.SaveHtmlTitleDlgActor", "SaveHtmlTitleDlgParameterSetConvert", 0, 5);
            TalretecParameterSet engine = new TalretecParameterSet(5);
            engine.SetString((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamHtmlPageTitle, "Quarterly review");

            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal("Quarterly review", dlg.GetString((int)Hsl.Define.HDSet.eHDSetId.eHwpParamHtmlPageTitle));
            Assert.Equal("Quarterly review", converter.ToEngineSet(dlg).GetString((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HwpParamHtmlPageTitle));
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
            engine.SetString(16384, "Results");
            engine.SetItemArray(16385, names);

            // The dialog's items: 0 the section's name (IDC_SectionName), 1 every name (IDC_SectionNames).
            TalretecParameterSet dlg = converter.ToDlgSet(engine);
            Assert.Equal("Results", dlg.GetString(0));
            Assert.Equal("Intro", dlg.GetItemArray(1).GetString(0));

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
            const int SaveRange = 0, SaveTarget = 4, PrintHiddenSlide = 5, SaveQuality = 13;   // SavePDFSettingDlg.ItemId
            TalretecParameterSet dlg = new TalretecParameterSet(0);
            dlg.SetUInt(SaveRange, 6, 4);
            dlg.SetUInt(SaveTarget, 6, 3);
            dlg.SetUInt(PrintHiddenSlide, 6, 1);
            dlg.SetUInt(SaveQuality, 8, 2);

            TalretecParameterSet engine = converter.ToEngineSet(dlg);
            TalretecParameterSet pdf = engine.GetItemSet((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HWPParam_PdfSaveSetting);
            Assert.Equal(4, pdf.GetUInt((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfUsePageRange));
            Assert.Equal(3, pdf.GetUInt((int)Hsl.Define.HDEngineSet.eHDEngineSetId.HWPParam_m_nsPdfPrintType));

            TalretecParameterSet back = converter.ToDlgSet(engine);
            Assert.Equal(3, back.GetUInt(SaveTarget));
            Assert.Equal(1, back.GetUInt(PrintHiddenSlide));
            Assert.Equal(2, back.GetUInt(SaveQuality));
        }
    }
}
