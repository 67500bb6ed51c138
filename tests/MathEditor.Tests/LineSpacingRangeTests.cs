using Talretec.Controls;
using Talretec.Tests;
using Xunit;

namespace MathEditor.Tests
{
    /// <summary>
    /// The line-spacing dialog's spins (LineSpacingOptionDlg) in the editor's string pack: a value
    /// out of range shows the range tip Spin.CheckErrorToolTip formats from the pack
    /// (GetFormatString, through StringFormatConverter) with the minimum, maximum and unit text.
    /// </summary>
    public class LineSpacingRangeTests
    {
        [Fact]
        public void An_out_of_range_line_spacing_shows_its_range()
        {
            var strings = StringPack.Read("MathEditor");

            // "Multiple" has no unit (IDS_HNCSPIN_ERROR), 0.25 to 132; "Exactly" is in points
            // (IDS_LimitSpinValue), 20 to 31680 twips.
            string multiple = string.Format(StringFormatConverter.ToCSharpFormat(strings["IDS_HNCSPIN_ERROR"]), "0.25", "132.00", "");
            string exact = string.Format(StringFormatConverter.ToCSharpFormat(strings["IDS_LimitSpinValue"]), "1.0", "1584.0", "pt");

            Assert.Contains("0.25", multiple);
            Assert.Contains("132.00", multiple);
            Assert.Contains("1.0", exact);
            Assert.Contains("1584.0", exact);
            Assert.Contains("pt", exact);

            // Paragraph spacing -1 shows the spin's state text, which SpinImpl.CoerseText shows
            // only when it is not empty.
            Assert.NotEmpty(strings["IDS_Auto"]);
        }
    }
}
