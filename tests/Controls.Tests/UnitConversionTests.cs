using System.Globalization;
using System.Threading;
using Talretec.Controls;
using Xunit;

namespace Controls.Tests
{
    /// <summary>
    /// Spin value units: suffix text, user value to document units (baseUnit = units per inch)
    /// and back, clock-time text.
    /// </summary>
    public class UnitConversionTests
    {
        [Fact]
        public void ToUnitText_gives_the_suffix_of_each_unit()
        {
            Assert.Equal("pt", UnitConversion.ToUnitText(UnitType.Point));
            Assert.Equal("mm", UnitConversion.ToUnitText(UnitType.Milimeter));
            Assert.Equal("", UnitConversion.ToUnitText(UnitType.None));
        }

        [Fact]
        public void ToUnitText_of_an_unknown_unit_is_empty()
        {
            Assert.Equal("", UnitConversion.ToUnitText((UnitType)99));
        }

        [Fact]
        public void ToLogical_converts_to_document_units()
        {
            Assert.Equal(7200.0, UnitConversion.ToLogical(72, UnitType.Point, 7200, 0));
            Assert.Equal(7200.0, UnitConversion.ToLogical(1, UnitType.Inch, 7200, 0));
            Assert.Equal(720.0, UnitConversion.ToLogical(1, UnitType.Line, 4320, 0));
        }

        [Fact]
        public void ToLogical_leaves_unitless_values_as_they_are()
        {
            Assert.Equal(50.0, UnitConversion.ToLogical(50, UnitType.Percentage, 7200, 0));
        }

        [Fact]
        public void ValueToString_is_the_inverse_of_ToLogical()
        {
            Assert.Equal("72", UnitConversion.ValueToString(7200, UnitType.Point, 7200, 0, 0));
        }

        [Fact]
        public void ValueToString_of_NaN_is_empty()
        {
            Assert.Equal("", UnitConversion.ValueToString(double.NaN, UnitType.Point, 7200, 1, 0));
        }

        [Fact]
        public void ValueToString_rounds_up_or_truncates_when_asked()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal("2.5", UnitConversion.ValueToString(2.41, UnitType.None, 7200, 1, 0, true));
                Assert.Equal("2.4", UnitConversion.ValueToString(2.49, UnitType.None, 7200, 1, 0, false));
                // At precision 0 both truncate.
                Assert.Equal("2", UnitConversion.ValueToString(2.6, UnitType.None, 7200, 0, 0, true));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void StringToValue_parses_user_text_into_document_units()
        {
            Assert.Equal(7200.0, UnitConversion.StringToValue("72", UnitType.Point, 7200, 0));
        }

        [Fact]
        public void StringToValue_error_paths()
        {
            Assert.True(double.IsNaN(UnitConversion.StringToValue("", UnitType.Point, 7200, 0)));
            Assert.True(double.IsNaN(UnitConversion.StringToValue("abc", UnitType.Point, 7200, 0)));
            Assert.Equal(0.0, UnitConversion.StringToValue("-", UnitType.Point, 7200, 0));
        }

        [Fact]
        public void Time_text_round_trips_through_seconds()
        {
            Assert.Equal(90.0, UnitConversion.StringToValue("1:30", UnitType.Time, 0, 0, 0));
            Assert.Equal("01:02:05", UnitConversion.ValueToStringTime(3725, 0));
            Assert.Equal("01:30", UnitConversion.ValueToString(90, UnitType.Time, 0, 0, 0));
        }

        [Fact]
        public void Time_parts_that_do_not_parse_count_as_zero()
        {
            Assert.Equal(30.0, UnitConversion.StringToValueTime("x:30", 0));
        }
    }
}
