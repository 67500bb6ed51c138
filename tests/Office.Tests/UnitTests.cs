/*
 * Fixes UnitConverter's arithmetic, where the second argument is logical units per inch: 914400
 * for EMU, 1440 for twips, 72 for points. It also covers small StringUtil, PathUtil and NvPrUtil
 * helpers.
 */
using Talretec.Office;
using Talretec.Office.Util;
using Xunit;

namespace Office.Tests
{
    public class UnitConverterTests
    {
        [Fact]
        public void PointsAndCentimetresGoThroughTheLogicalUnit()
        {
            // 6 pt with EMU as the logical unit is 76200 EMU, and back.
            Assert.Equal(76200f, UnitConverter.PtToLogical(6, OfficeDef.EMU_PER_INCH));
            Assert.Equal(6f, UnitConverter.LogicalToPt(76200, OfficeDef.EMU_PER_INCH));
            // 2.54 cm is one inch: 1440 twips.
            Assert.Equal(1440f, UnitConverter.CmToLogical(2.54, 1440), 3);
            Assert.Equal(2.54f, UnitConverter.LogicalToCm(1440, 1440), 3);
        }

        [Fact]
        public void EmuAndPixelsRoundToWholeUnits()
        {
            // With 72 units per inch one unit is one point, and 914400 / 72 = 12700 EMU.
            Assert.Equal(12700, UnitConverter.LogicalToEmu(1, 72));
            Assert.Equal(1, UnitConverter.EmuToLogical(12700, 72));
            // 0.5 EMU-rounding goes away from zero.
            Assert.Equal(1, UnitConverter.EmuToLogical(6350, 72));
            // 96 pixels is one inch at 96 pixels per inch, which is 1440 twips, and
            // LogicalToRender maps 1440 back to 96.
            Assert.Equal(1440, UnitConverter.PxToLogical(96, 1440));
            Assert.Equal(96f, UnitConverter.LogicalToRender(1440, 1440));
        }

        [Fact]
        public void DrawingMLAnglesAndRatios()
        {
            // Angles use 60000 per degree and ratios 100000 per whole, so 90 and 0.5 give 5400000
            // and 50000.
            Assert.Equal(5400000, UnitConverter.DegreeToEmu(90));
            Assert.Equal(50000, UnitConverter.RatioToEmu(0.5f));
        }
    }

    public class StringUtilTests
    {
        [Fact]
        public void TrimLeftDropsLeadingCharacters()
        {
            Assert.Equal("png", StringUtil.TrimLeft(".png", 1));
            // Trimming more characters than the string has yields an empty string, and null stays
            // null.
            Assert.Equal(string.Empty, StringUtil.TrimLeft(".", 3));
            Assert.Null(StringUtil.TrimLeft(null, 1));
            Assert.True(StringUtil.IsNullOrEmpty(string.Empty));
            Assert.False(StringUtil.IsNullOrEmpty("x"));
        }
    }
}

namespace Office.Tests
{
    using System.IO;
    using Talretec.Office.Util;
    using Xunit;

    public class PathUtilTests
    {
        [Fact]
        public void TempGuidNamesAreFreshPathsInTheTempFolder()
        {
            string first = PathUtil.GetTempGuidFileName("png");
            string second = PathUtil.GetTempGuidFileName(".png");

            // GetTempGuidFileName accepts the extension with or without a dot and returns a path
            // directly in the temp folder. TrimEnd removes GetTempPath's trailing separator so the
            // two folder strings compare equal.
            Assert.Equal(Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar), Path.GetDirectoryName(first));
            Assert.Equal(".png", PathUtil.GetExt(first));
            Assert.Equal(".png", PathUtil.GetExt(second));
            // Successive calls return different paths.
            Assert.NotEqual(first, second);
            // A name without an extension gives an empty string, not null.
            Assert.Equal(string.Empty, PathUtil.GetExt("noext"));
        }
    }
}

namespace Office.Tests
{
    using Talretec.Office.Util;
    using TalretecParameterSetModule;
    using Xunit;

    public class NvPrUtilTests
    {
        [Fact]
        public void FlagsAreSetClearOrUnknown()
        {
            var set = new TalretecParameterSet();
            set.SetUInt(0xA003, 1u);
            set.SetUInt(0xA004, 0u);

            // GetCheck is tri-state: 1 gives true and 0 gives false, while an absent item or a
            // null set gives null.
            Assert.True(NvPrUtil.GetCheck(set, 0xA003));
            Assert.False(NvPrUtil.GetCheck(set, 0xA004));
            Assert.Null(NvPrUtil.GetCheck(set, 0xA005));
            Assert.Null(NvPrUtil.GetCheck(null, 0xA003));
        }
    }
}
