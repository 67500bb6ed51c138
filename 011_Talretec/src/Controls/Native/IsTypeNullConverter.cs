/*
 * Two one-way value converters for bindings. One tests whether a bound ContainerType equals the
 * converter parameter, and the other tests whether the bound value is null; both throw from
 * ConvertBack.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Talretec.Controls.Native
{
    public sealed class IsContainerTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both value and parameter must be boxed ContainerType values; a string parameter,
            // such as plain XAML text, fails the unboxing cast.
            return (ContainerType)value == (ContainerType)parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("IsNullConverter는 단방향 바인딩으로만 사용가능합니다.");
        }
    }

    public sealed class IsNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("IsNullConverter는 단방향 바인딩으로만 사용가능합니다.");
        }
    }
}
