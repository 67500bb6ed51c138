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
    }
}
