/*
 * Converts between logical values and the text shown for them in a chosen unit. ToLogical scales a
 * number given in a unit into logical units. ValueToString does the reverse, formatting with a
 * precision and an optional rounding mode, and StringToValue parses text and then calls ToLogical.
 * The Time unit instead goes through ValueToStringTime and StringToValueTime, which read and write
 * colon-separated text in seconds. baseUnit is the number of logical units in one Inch, and ratio
 * scales only the Character unit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Talretec.Controls
{
    [ValueConversion(typeof(UnitType), typeof(string))]
    public sealed class UnitTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ToUnitText((UnitType)value);
        }

        /// <summary>
        /// Returns null for any input; labels are not parsed back into units.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Second and Time share the label sec. None and any value not listed give empty text,
        /// which the spin peer then skips.
        /// </summary>
        public static string ToUnitText(UnitType unitType)
        {
            switch (unitType)
            {
            case UnitType.None:
                return "";
            case UnitType.Milimeter:
                return "mm";
            case UnitType.Centimeter:
                return "cm";
            case UnitType.Inch:
                return "″";
            case UnitType.Pica:
                return "pi";
            case UnitType.Pixel:
                return "px";
            case UnitType.Point:
                return "pt";
            case UnitType.Geup:
                return "Q";
            case UnitType.Angle:
                return "°";
            case UnitType.Percentage:
                return "%";
            case UnitType.Second:
                return "sec";
            case UnitType.Character:
                return "ch";
            case UnitType.Twip:
                return "tw";
            case UnitType.Line:
                return "line";
            case UnitType.Time:
                return "sec";
            default:
                return "";
            }
        }

        /// <summary>
        /// Turns a number in the given unit into logical units, as the inverse of the scaling in
        /// ValueToString. Units without a case here (None, Angle, Percentage, Second, Time) come
        /// back unchanged. Example: 36 in Point with base 1440 gives 36 * 1440 / 72 = 720.
        /// </summary>
        public static double ToLogical(double value, UnitType unit, double baseUnit, int ratio)
        {
            double logical = value;
            switch (unit)
            {
            case UnitType.Milimeter:
                // Three base values get their own fixed factors instead of the general formula.
                // The comparison is exact, so a base only close to one of them takes the general
                // branch. Example: 10 in Milimeter with base 1440 gives 10 * 56.7 = 567.
                if (baseUnit == 914400.0)
                {
                    logical = logical * baseUnit / 25.396825;
                }
                else if (baseUnit == 7200.0)
                {
                    logical *= 283.465;
                }
                else if (baseUnit == 1440.0)
                {
                    logical *= 56.7;
                }
                else
                {
                    logical = logical * baseUnit / 25.4;
                }

                break;
            case UnitType.Centimeter:
                if (baseUnit == 914400.0)
                {
                    logical = logical * baseUnit / 2.5396825;
                }
                else if (baseUnit == 7200.0)
                {
                    logical *= 2834.65;
                }
                else if (baseUnit == 1440.0)
                {
                    logical *= 567.0;
                }
                else
                {
                    logical = logical * baseUnit / 2.54;
                }

                break;
            case UnitType.Inch:
                logical *= baseUnit;
                break;
            case UnitType.Pica:
                logical = logical * baseUnit / 6.0;
                break;
            case UnitType.Pixel:
                logical = logical * baseUnit / 96.0;
                break;
            case UnitType.Point:
                logical = logical * baseUnit / 72.0;
                break;
            case UnitType.Geup:
                logical = logical * baseUnit / 102.0;
                break;
            case UnitType.Character:
                // Character also scales by ratio; for example 5 with ratio 10 and base 1440 gives
                // 5 * 10 * 1440 / 7200 = 10.
                logical = (logical * (double)ratio * baseUnit) / 7200.0;
                break;
            case UnitType.Twip:
                logical = logical * baseUnit / 1440.0;
                break;
            case UnitType.Line:
                logical = logical * baseUnit / 6.0;
                break;
            }

            return logical;
        }

        /// <summary>
        /// NaN gives empty text. Otherwise the logical value is scaled into the unit, optionally
        /// rounded, and formatted with exactly precision decimals in the current culture. Example:
        /// 720 in Point with base 1440 and precision 1 gives 720 * 72 / 1440 = 36, shown as 36.0.
        /// </summary>
        public static string ValueToString(double value, UnitType unit, double baseUnit, int precision, int ratio, bool? isRoundOff = null)
        {
            double unitValue = 0.0;
            if (double.IsNaN(value))
            {
                return "";
            }

            switch (unit)
            {
            case UnitType.None:
                unitValue = value;
                break;
            case UnitType.Milimeter:
                if (baseUnit == 914400.0)
                {
                    // Mirrors the fixed factors in ToLogical, so 567 with base 1440 returns 10 in
                    // Milimeter.
                    unitValue = value * 25.396825 / baseUnit;
                }
                else if (baseUnit == 7200.0)
                {
                    unitValue = value / 283.465;
                }
                else if (baseUnit == 1440.0)
                {
                    unitValue = value / 56.7;
                }
                else
                {
                    unitValue = value * 25.4 / baseUnit;
                }

                break;
            case UnitType.Centimeter:
                if (baseUnit == 914400.0)
                {
                    unitValue = value * 2.5396825 / baseUnit;
                }
                else if (baseUnit == 7200.0)
                {
                    unitValue = value / 2834.65;
                }
                else if (baseUnit == 1440.0)
                {
                    unitValue = value / 567.0;
                }
                else
                {
                    unitValue = value * 2.54 / baseUnit;
                }

                break;
            case UnitType.Inch:
                unitValue = value / baseUnit;
                break;
            case UnitType.Pica:
                unitValue = value * 6.0 / baseUnit;
                break;
            case UnitType.Pixel:
                unitValue = value * 96.0 / baseUnit;
                break;
            case UnitType.Point:
                unitValue = value * 72.0 / baseUnit;
                break;
            case UnitType.Geup:
                unitValue = value * 102.0 / baseUnit;
                break;
            case UnitType.Character:
                // Divides by ratio, so a ratio of 0 gives infinity or NaN rather than an
                // exception; ratio 10 and base 1440 turn 10 back into 5.
                unitValue = value / (double)ratio * 7200.0 / baseUnit;
                break;
            case UnitType.Angle:
                unitValue = value;
                break;
            case UnitType.Percentage:
                unitValue = value;
                break;
            case UnitType.Second:
                unitValue = value;
                break;
            case UnitType.Twip:
                unitValue = value * 1440.0 / baseUnit;
                break;
            case UnitType.Line:
                unitValue = value * 6.0 / baseUnit;
                break;
            case UnitType.Time:
                // Time returns here, so the rounding flag never applies to it.
                return ValueToStringTime(value, precision);
            }

            // With no flag the value is left to the format's own rounding. True rounds up and
            // false cuts off, both at precision decimals.
            if (isRoundOff.HasValue)
            {
                if (isRoundOff.Value)
                {
                    if (precision > 0)
                    {
                        // Example, precision 1: 1.23 becomes 12.3 and truncates to 12, which is
                        // below 12.3, so the result is 13 and then 1.3. For negatives the
                        // truncated value is already the higher one, so -1.23 gives -1.2; both
                        // cases match the Math.Ceiling used for precision 0.
                        unitValue *= Math.Pow(10.0, precision);
                        double truncated = Math.Truncate(unitValue);
                        unitValue = ((truncated < unitValue) ? (truncated + 1.0) : truncated);
                        unitValue /= Math.Pow(10.0, precision);
                    }
                    else if (precision == 0)
                    {
                        unitValue = Math.Ceiling(unitValue);
                    }
                }

                if (!isRoundOff.Value)
                {
                    if (precision > 0)
                    {
                        // Cuts off toward zero; for example 1.27 at precision 1 becomes 12.7, then
                        // 12, then 1.2.
                        unitValue *= Math.Pow(10.0, precision);
                        unitValue = Math.Truncate(unitValue);
                        unitValue /= Math.Pow(10.0, precision);
                    }
                    else if (precision == 0)
                    {
                        unitValue = Math.Truncate(unitValue);
                    }
                }
            }

            return unitValue.ToString(string.Format("F{0}", precision));
        }

        /// <summary>
        /// Parses up to three colon-separated fields as seconds, reading them from the right as
        /// seconds, then minutes, then hours. Only the rightmost field may carry a fraction after a
        /// dot, and a field that does not parse as an integer counts as 0. Example, precision 1:
        /// "01:02:05.5" gives seconds 5, fraction 5, minutes 2 and hours 1, so 3600 + 120 + 5 +
        /// 5/10 = 3725.5.
        /// </summary>
        public static double StringToValueTime(string value, int precision)
        {
            double totalSeconds = 0.0;
            // The split stops at three pieces, so extra colons stay inside the last piece, which
            // then fails to parse and counts as 0 seconds.
            string[] segments = value.Split(new char[1] { ':' }, 3);
            List<int> parts = new List<int>();
            double fraction = 0.0;
            bool isFirst = true;
            foreach (string segment in segments.Reverse())
            {
                if (isFirst)
                {
                    isFirst = false;
                    foreach (string piece in segment.Split(new char[1] { '.' }, 2))
                    {
                        // The first dot-separated piece is the whole seconds; the second, if
                        // present, holds the fraction digits.
                        if (parts.Count == 0)
                        {
                            int whole = 0;
                            if (!int.TryParse(piece, out whole))
                            {
                                whole = 0;
                            }

                            parts.Add(whole);
                        }
                        else
                        {
                            int digits = 0;
                            if (!int.TryParse(piece, out digits))
                            {
                                digits = 0;
                            }

                            // The fraction is scaled to precision digits before rounding.
                            // Example, precision 1: ".25" becomes 2.5, rounds to 2 under banker's
                            // rounding, so gives 0.2.
                            double excess = piece.Length - precision;
                            if (excess > 0.0)
                            {
                                fraction = digits / Math.Pow(10.0, excess);
                            }
                            else
                            {
                                fraction = digits * Math.Pow(10.0, -excess);
                            }

                            fraction = Math.Round(fraction);
                        }
                    }
                }
                else
                {
                    int segmentValue = 0;
                    if (!int.TryParse(segment, out segmentValue))
                    {
                        segmentValue = 0;
                    }

                    parts.Add(segmentValue);
                }
            }

            int hours = 0;
            int minutes = 0;
            int seconds = 0;
            for (int index = 0; index < parts.Count; index++)
            {
                switch (index)
                {
                case 0:
                    seconds = parts[index];
                    break;
                case 1:
                    minutes = parts[index];
                    break;
                case 2:
                    hours = parts[index];
                    break;
                }
            }

            // Without a positive precision the fraction is dropped, so the default of -1 from
            // StringToValue yields whole seconds only.
            if (precision > 0)
            {
                totalSeconds = (double)hours * 3600.0 + (double)minutes * 60.0 + (double)seconds + fraction / Math.Pow(10.0, precision);
            }
            else
            {
                totalSeconds = (double)hours * 3600.0 + (double)minutes * 60.0 + (double)seconds;
            }

            return totalSeconds;
        }

        /// <summary>
        /// Rounds to precision decimals, then splits into hours, minutes and seconds; hours are
        /// shown only when nonzero and are not wrapped at 24. Example, precision 1: 3725.46 rounds
        /// to 3725.5, giving 62 minutes, so 1 hour, 2 minutes, 5 seconds and fraction 5, shown as
        /// "01:02:05.5". 125 with precision 0 gives "02:05".
        /// </summary>
        public static string ValueToStringTime(double value, int precision)
        {
            if (precision > 0)
            {
                value = Math.Round(value * Math.Pow(10.0, precision)) / Math.Pow(10.0, precision);
            }

            uint totalMinutes = (uint)(value / 60.0);
            uint hours = (uint)((double)totalMinutes / 60.0);
            uint minutes = totalMinutes % 60u;
            uint seconds = (uint)value % 60u;
            string fractionText = "";
            string hoursText = hours.ToString("D2");
            string minutesText = minutes.ToString("D2");
            string secondsText = seconds.ToString("D2");
            if (precision > 0)
            {
                double fraction = value - (double)(int)value;
                // A zero fraction prints no fraction part at all, so 3725.0 at precision 1 shows
                // "01:02:05" without ".0".
                if (fraction > 0.0)
                {
                    fraction = Math.Round(fraction * Math.Pow(10.0, precision));
                    string format = string.Format("D{0}", precision);
                    fractionText = ((int)fraction).ToString(format);
                }
            }

            string result = "";
            if (hours > 0)
            {
                if (string.IsNullOrEmpty(fractionText))
                {
                    result = $"{hoursText}:{minutesText}:{secondsText}";
                }
                else
                {
                    result = $"{hoursText}:{minutesText}:{secondsText}.{fractionText}";
                }
            }
            else if (string.IsNullOrEmpty(fractionText))
            {
                result = $"{minutesText}:{secondsText}";
            }
            else
            {
                result = $"{minutesText}:{secondsText}.{fractionText}";
            }

            return result;
        }

        /// <summary>
        /// Parses text in the given unit into logical units. Null or empty text gives NaN, a lone
        /// minus sign gives 0, and any parse failure is caught and also gives NaN. Time text goes
        /// to StringToValueTime and is not scaled.
        /// </summary>
        public static double StringToValue(string value, UnitType unit, double baseUnit, int ratio, int precision = -1)
        {
            double result = double.NaN;
            if (string.IsNullOrEmpty(value))
            {
                return result;
            }

            if (value.Equals("-"))
            {
                return 0.0;
            }

            try
            {
                if (unit == UnitType.Time)
                {
                    result = StringToValueTime(value, precision);
                    return result;
                }
                // A positive precision first rounds the number to that many decimals by formatting
                // it and parsing it again, both in the current culture. For example 1.234 at
                // precision 2 becomes 1.23 before scaling.
                if (0 < precision)
                {
                    double parsed = System.Convert.ToDouble(value);
                    value = parsed.ToString(string.Format("F{0}", precision));
                }

                result = System.Convert.ToDouble(value);
                result = ToLogical(result, unit, baseUnit, ratio);
            }
            catch
            {
                result = double.NaN;
            }

            return result;
        }
    }
}
