using System;
using System.Globalization;
using System.Windows.Data;
using Talretec.Controls.Native;

namespace Talretec.Controls
{
    /// <summary>
    /// Formats a spin box value for display. Values: 0 current value, 1 base unit, 2 unit, 3 owning
    /// control, 4 a flag that blanks the text.
    /// </summary>
    public sealed class LogicalConverter : IMultiValueConverter
    {
        /// <summary>
        /// The owner seen in the last Convert is kept for ConvertBack, so this converter must not
        /// be shared across controls.
        /// </summary>
        private SpinImpl spinOwner;

        private SpinComboImpl spinComboOwner;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 5)
            {
                return "";
            }

            double num = (double)values[0];
            double num2 = (double)values[1];
            UnitType unit = (UnitType)values[2];
            bool flag = (bool)values[4];
            if (values[3] == null)
            {
                return "";
            }

            if ((string)parameter == "SpinCombo")
            {
                spinComboOwner = (SpinComboImpl)values[3];
                if (spinComboOwner == null || flag)
                {
                    return "";
                }

                // A dirty, emptied box with a zero value stays blank instead of showing "0".
                if (string.IsNullOrEmpty(spinComboOwner.Text) && num == 0.0 && spinComboOwner.IsDirty)
                {
                    return "";
                }

                return UnitTypeConverter.ValueToString(spinComboOwner.Value, unit, num2, spinComboOwner.Precision, spinComboOwner.Ratio);
            }
            spinOwner = (SpinImpl)values[3];
            if (spinOwner == null || flag)
            {
                return "";
            }

            if (string.IsNullOrEmpty(spinOwner.Text) && num == 0.0 && spinOwner.IsDirty)
            {
                return "";
            }

            string text2 = UnitTypeConverter.ValueToString(spinOwner.Value, unit, num2, spinOwner.Precision, spinOwner.Ratio, spinOwner.IsRoundOff);

            return spinOwner.CoerseText(text2);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            object[] array = new object[1];
            if ((string)parameter == "SpinCombo")
            {
                // Precision is not passed, so Time values parse with -1 and lose any fractional
                // part.
                array[0] = UnitTypeConverter.StringToValue((string)value, spinComboOwner.Unit, spinComboOwner.BaseUnit, spinComboOwner.Ratio);
            }
            else
            {
                array[0] = UnitTypeConverter.StringToValue((string)value, spinOwner.Unit, spinOwner.BaseUnit, spinOwner.Ratio);
            }

            return array;
        }
    }
}
