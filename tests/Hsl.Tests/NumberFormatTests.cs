/*
 * Checks how the chart number-format manager sorts a format code into a category and reads its
 * decimal places and thousands separator. GetCategory's second argument is the localized name of
 * General, so a code equal to it counts as General. So do the literal "General" and the empty
 * code.
 */
using Hsl.Updater.Chart;
using Xunit;
using Category = Hsl.Updater.Chart.NumberFormatManager.Category;

namespace Hsl.Tests
{
    /// <summary>
    /// The chart number-format zone reads a format code's category, decimal places and thousands
    /// separator (Hsl.Updater.Chart.NumberFormatManager).
    /// </summary>
    public class NumberFormatTests
    {
        [Theory]
        [InlineData("General", Category.General)]
        [InlineData("", Category.General)]
        [InlineData("#,##0.00", Category.Number)]
        [InlineData("0%", Category.Percentage)]
        [InlineData("0.00E+00", Category.Scientific)]
        [InlineData("# ?/?", Category.Fraction)]
        [InlineData("yyyy-mm-dd", Category.Date)]
        [InlineData("h:mm:ss", Category.Time)]
        [InlineData("$#,##0", Category.Currency)]
        [InlineData("@", Category.Text)]
        [InlineData(";;;", Category.Other)]
        public void A_code_belongs_to_its_category(string code, Category expected)
        {
            Assert.Equal(expected, NumberFormatManager.GetCategory(code, "Standard"));
        }

        [Fact]
        public void The_localized_general_name_is_general()
        {
            Assert.Equal(Category.General, NumberFormatManager.GetCategory("Standard", "Standard"));
        }

        [Fact]
        public void Decimals_and_separator_are_read_from_the_first_section()
        {
            // Only the part before the first ';' counts, so the result is two decimals from
            // "0.00", not three from the negative section.
            Assert.Equal(2, NumberFormatManager.GetDecimalPlaces("#,##0.00;[Red]-#,##0.000"));
            Assert.Equal(0, NumberFormatManager.GetDecimalPlaces("0"));
            // A null code gives zero decimals rather than throwing.
            Assert.Equal(0, NumberFormatManager.GetDecimalPlaces(null));
            Assert.True(NumberFormatManager.UsesThousandsSeparator("#,##0"));
            Assert.False(NumberFormatManager.UsesThousandsSeparator("0.00"));
        }
    }
}
