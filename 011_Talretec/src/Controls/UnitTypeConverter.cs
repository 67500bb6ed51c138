using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Talretec.Controls
{
    /// <summary>
    /// One-way converter from unit type to suffix text; ConvertBack always yields null.
    /// </summary>
    [ValueConversion(typeof(UnitType), typeof(string))]
    public sealed class UnitTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ToUnitText((UnitType)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        // The rules themselves stand in UnitConversion (no WPF), which these forward to.

        public static string ToUnitText(UnitType unitType)
        {
            return UnitConversion.ToUnitText(unitType);
        }

        public static double ToLogical(double value, UnitType unit, double baseUnit, int ratio)
        {
            return UnitConversion.ToLogical(value, unit, baseUnit, ratio);
        }

        public static string ValueToString(double value, UnitType unit, double baseUnit, int precision, int ratio, bool? isRoundOff = null)
        {
            return UnitConversion.ValueToString(value, unit, baseUnit, precision, ratio, isRoundOff);
        }

        public static double StringToValueTime(string value, int precision)
        {
            return UnitConversion.StringToValueTime(value, precision);
        }

        public static string ValueToStringTime(double value, int precision)
        {
            return UnitConversion.ValueToStringTime(value, precision);
        }

        public static double StringToValue(string value, UnitType unit, double baseUnit, int ratio, int precision = -1)
        {
            return UnitConversion.StringToValue(value, unit, baseUnit, ratio, precision);
        }
    }
}
