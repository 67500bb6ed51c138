/*
 * Value converter that maps a boolean outline flag to a thumbnail image from the shared image
 * manager: true gives the outline variant and false the plain one. Converting back is not
 * supported.
 */
using System;
using System.Windows.Data;

namespace Hsl.Layout
{
    public class HslButtonImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This unboxing cast throws if the bound value is null or not a bool.
            bool isOutline = (bool)value;
            string key = "thumbnail_unfold.png";
            if (isOutline)
            {
                key = "thumbnail_unfold_outline.png";
            }

            return HslApp.ImageManager.GetImage(key);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
