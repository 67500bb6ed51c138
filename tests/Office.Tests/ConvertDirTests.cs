/*
 * Checks ParameterSetConverter with the TO_DIC and DLG_TO_PSET direction values. Engine items
 * 16384, 16385 and 512 map to dialog items 0, 1 and 2. The assertions require all three to reach
 * the dialog set and items 1 and 2 to come back to the engine set.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Office.Tests
{
    public class ConvertDirAliasTests
    {
        [Fact]
        public void ToDicAndDlgToPsetGoBothWays()
        {
            // Dialog set id 0 and engine set id 900, which match the engine set built below.
            var converter = new ParameterSetConverter(0, 900);
            // Four arguments: not an array, both ways.
            converter.Add(0, 9, 16384, 9);
            converter.Add(1, 9, 16385, 9, false, ParameterSetConverter.ConvertDir.TO_DIC);
            converter.Add(2, 4, 512, 4, false, ParameterSetConverter.ConvertDir.DLG_TO_PSET);

            var engineSet = new TalretecParameterSet(900);
            engineSet.SetInt(16384, 1);
            engineSet.SetInt(16385, 2);
            engineSet.SetInt(512, 3);

            TalretecParameterSet dlgSet = converter.ToDlgSet(engineSet);
            Assert.Equal(1, dlgSet.GetInt(0));
            Assert.Equal(2, dlgSet.GetInt(1));
            Assert.Equal(3, dlgSet.GetInt(2));

            // Only item 2 is changed, which shows that the edited dialog value, not the original,
            // is written back to 512.
            dlgSet.SetInt(2, 7);
            TalretecParameterSet back = converter.ToEngineSet(dlgSet);
            Assert.Equal(2, back.GetInt(16385));
            Assert.Equal(7, back.GetInt(512));
        }
    }
}
