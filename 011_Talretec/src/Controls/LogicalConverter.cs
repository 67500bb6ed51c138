/*
 * Formats a spin control's value as unit text for a five-value binding and parses edited text back
 * into a logical value. Convert takes the owning control from the fourth value and stores it in a
 * field. It then formats that control's own Value rather than the bound number. ConvertBack parses
 * against the unit, base and ratio of whichever owner the latest Convert stored, so it relies on
 * Convert having run first with the same parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Talretec.Controls.Native;

namespace Talretec.Controls
{
    public sealed class LogicalConverter : IMultiValueConverter
    {
        private SpinImpl spinOwner;

        private SpinComboImpl spinComboOwner;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expected order is current value, base unit, unit, owner control, don't-care flag;
            // any other count yields empty text.
            if (values.Length != 5)
            {
                return "";
            }

            // These casts run before the owner null check, so the first three values must already
            // be of the stated types.
            double currentValue = (double)values[0];
            double baseUnit = (double)values[1];
            UnitType unit = (UnitType)values[2];
            bool isDontCare = (bool)values[4];
            if (values[3] == null)
            {
                return "";
            }

            if ((string)parameter == "SpinCombo")
            {
                spinComboOwner = (SpinComboImpl)values[3];
                if (spinComboOwner == null || isDontCare)
                {
                    return "";
                }

                // Empty text with a zero value on a dirty control stays empty instead of showing a
                // formatted zero; the plain spin path below keeps the same rule.
                if (string.IsNullOrEmpty(spinComboOwner.Text) && currentValue == 0.0 && spinComboOwner.IsDirty)
                {
                    return "";
                }

                return UnitTypeConverter.ValueToString(spinComboOwner.Value, unit, baseUnit, spinComboOwner.Precision, spinComboOwner.Ratio);
            }
            spinOwner = (SpinImpl)values[3];
            if (spinOwner == null || isDontCare)
            {
                return "";
            }

            if (string.IsNullOrEmpty(spinOwner.Text) && currentValue == 0.0 && spinOwner.IsDirty)
            {
                return "";
            }

            // Only this path passes the rounding flag, so the combo path keeps the format's own
            // rounding; the result then goes through the control's CoerseText.
            string formatted = UnitTypeConverter.ValueToString(spinOwner.Value, unit, baseUnit, spinOwner.Precision, spinOwner.Ratio, spinOwner.IsRoundOff);

            return spinOwner.CoerseText(formatted);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only one element is returned, so only the first binding of the MultiBinding gets the
            // parsed value. No precision is passed, so a Time value loses its fractional seconds.
            object[] result = new object[1];
            if ((string)parameter == "SpinCombo")
            {
                result[0] = UnitTypeConverter.StringToValue((string)value, spinComboOwner.Unit, spinComboOwner.BaseUnit, spinComboOwner.Ratio);
            }
            else
            {
                result[0] = UnitTypeConverter.StringToValue((string)value, spinOwner.Unit, spinOwner.BaseUnit, spinOwner.Ratio);
            }

            return result;
        }
    }
}
