using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using HwordAppModule;
using HwordDefine;
using HwordDefine.Default;
using TalretecParameterSetModule;
using Xunit;
using static Hword.Tests.Shared;

namespace Hword.Tests
{
    /// <summary>
    /// What the dialogs read from the engine as they open, beside their set: Doc info's product
    /// entries and file path (DocInfoDlgActor.OnUpdateDlgSet), Paste Special's clipboard formats
    /// (PasteSpecialDlgActor), Match Field's columns (MatchFieldDlg), the Options dialog's display
    /// unit (ConfigDlg) and the Watermark dialog's language after a gallery pick
    /// (WaterMarkDlgActor's converter). Those steps reach HwordApp or WPF dialogs, which Mono
    /// cannot load, so their reads are made here as the code makes them.
    /// </summary>
    public class DialogOpenReadsTests
    {
        [Fact]
        public void Doc_info_and_statistics_find_the_product_entries_and_the_documents_file()
        {
            HwordFrameProxy frame = Document(Path.Combine("docs", "letter.hwdt"));
            // DocInfoDlgActor.OnUpdateDlgSet: the creator is the fourth entry.
            string[] product = frame.GetUIHelper().GetProductInfo();
            Assert.Equal(4, product.Length);
            Assert.All(product, entry => Assert.False(string.IsNullOrEmpty(entry)));
            Assert.Equal(Path.Combine("docs", "letter.hwdt"), frame.GetDocument().GetLocalFilePath());
            Assert.Equal(string.Empty, Document(string.Empty).GetDocument().GetLocalFilePath());
        }

        [Fact]
        public void Paste_special_and_match_field_list_nothing_when_there_is_nothing_to_list()
        {
            // PasteSpecialDlgActor adds a format for each clipboard entry the engine reports.
            Assert.Empty(new CHwordEngineProxy().GetClipboardDatas());
            // MatchFieldDlg lists the data source's columns: a document without one has none.
            Assert.Empty(Document("letter.hwdt").GetDocument().GetMarker().GetAllMailMergeRealColumnNames());
        }

        [Fact]
        public void Options_open_on_the_display_unit_and_keep_the_one_picked()
        {
            // ConfigDlg selects unit - 1 in its unit combo; ResetSizeUpdater reads the unit as
            // HwordCoreDef.UnitType. Without the program's framework the unit is centimeters.
            string[] units = XDocument.Load(Path.Combine(Root(), "002_Hword", "UxXml", "Drameza2016", "Hword", "Dlg", "hword_config_dlg.xml"))
                .Descendants().Single(c => (string)c.Attribute("id") == "IDC_COMBO_DefaultDisplayUnit").Elements().Select(d => (string)d.Attribute("caption")).ToArray();
            HwordFrameProxy frame = Document("letter.hwdt");
            object unit = frame.GetUIHelper().GetDefualtUnit();
            Assert.Equal("Centimeters", units[(int)unit - 1]);
            Assert.Equal(HwordCoreDef.UnitType.UNIT_CENTIMETER, (HwordCoreDef.UnitType)unit);

            // Inches picked, then OK: ConfigDlgActor's converter writes the combo's index + 1 as
            // item 4 of sub-set 1.
            HwordCommand options = HwordCommand.Create("ConfigDlg");
            HwordCommandManager.Configure(options);
            TalretecParameterSet set = new TalretecParameterSet(options.ParameterSetId);
            TalretecParameterSet autoCorrect = new TalretecParameterSet(PS_EngineOption.PS_AutoCorrect);
            autoCorrect.SetInt(4, 2, Array.IndexOf(units, "Inches") + 1);
            set.SetItemSet(PS_EngineOption.PS_AutoCorrect, autoCorrect);
            Assert.True(frame.ExecuteAction(options.ActionId, set));
            unit = Document("memo.hwdt").GetUIHelper().GetDefualtUnit();
            Assert.Equal("Inches", units[(int)unit - 1]);
            Assert.Equal(HwordCoreDef.UnitType.UNIT_INCH, (HwordCoreDef.UnitType)unit);
        }

        private sealed class Gallery : IHwordWaterMarkPreviewUtilSiteProxy
        {
            public string GetText(int itemIndex)
            {
                return "CONFIDENTIAL";
            }

            public uint GetColor(int itemIndex)
            {
                return 0xFFC0C0C0;
            }

            public float GetRotation(int itemIndex)
            {
                return 315;
            }
        }

        [Fact]
        public void A_watermark_gallery_pick_gives_the_watermark_the_programs_language()
        {
            // WaterMarkDlg's language combo: the languages of WatermarkSectionDic, in its order.
            int[] languages = Regex.Matches(FrameLayoutTests.Source(Path.Combine("Dlg", "WaterMarkDlg.cs")), @"WatermarkSectionDic\.Add\((\d+)")
                .Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            Func<string> culture = TalretecOfficeModule.PathUtil.ProgramCulture;
            try
            {
                TalretecOfficeModule.PathUtil.ProgramCulture = () => "en-US";
                new HwordWaterMarkPreviewUtilProxy().SetWaterMarkPreviewUtilSite(new Gallery());
                Assert.True(HwordFrameWidgetEventHandleHelper.OnGroupItemSelected(Document("letter.hwdt"), WordDefine.ACT_BACKGROUND_VIEW_WATERMARK_SELECTED, 0, 1));
            }
            finally
            {
                TalretecOfficeModule.PathUtil.ProgramCulture = culture;
            }
            // WaterMarkDlgActor's converter reads the language of a text watermark from the
            // program's engine site, property 118, and the dialog selects it.
            int language = -1;
            new CHwordEngineSiteProxy().GetProperty(118u, ref language);
            Assert.Equal(Array.IndexOf(languages, new System.Globalization.CultureInfo("en-US").LCID), language);
        }

        [Fact]
        public void Sort_text_opens_with_each_key_offering_and_on_the_paragraphs()
        {
            // SortTextDlgActor's converter (it holds the WPF dialog, so it is followed here) gives
            // each key (item 4, then-by item 514) its choices, and positions it by the key's name
            // in item 9 (item 1), which it reads for every key.
            HwordCommand sort = HwordCommand.Create("SortTextDlg");
            HwordCommandManager.Configure(sort);
            TalretecParameterSet set = new TalretecParameterSet(sort.ParameterSetId);
            Assert.True(Document("letter.hwdt").CreateAction(sort.ActionId).GetDefault(set));
            foreach (int[] keysAndNames in new[] { new[] { PS_SortText.PS_FieldNameArray, PS_SortText.PS_SortKeyNameArray }, new[] { 514, PS_SortText.PI_NextNameArray } })
            {
                TalretecParameterArray keys = set.GetItemArray(keysAndNames[0]);
                TalretecParameterArray names = set.GetItemArray(keysAndNames[1]);
                Assert.Equal(3, keys.GetCount());
                Assert.True(names.GetCount() >= keys.GetCount());
                for (int i = 0; i < keys.GetCount(); i++)
                {
                    Assert.Equal(names.GetString(i), keys.GetItemArray(i).GetString(0));
                }
            }
        }
    }
}
