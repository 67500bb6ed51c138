using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Visibility of the tooltip of a text-only ListView cell: bound to the tooltip's
    /// PlacementTarget (the cell's TextBlock, which trims with an ellipsis), it shows the
    /// tooltip only while the text does not fit the cell, the way ButtonImpl.IsTextTrimmed does
    /// for captions.
    /// </summary>
    public sealed class GridTrimmedTextBlockVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TextBlock textBlock = value as TextBlock;
            if (textBlock == null || string.IsNullOrEmpty(textBlock.Text))
                return Visibility.Collapsed;

            return IsTrimmed(textBlock) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// True when the text's natural width exceeds the width the cell gives it (margins left
        /// out).
        /// </summary>
        public static bool IsTrimmed(TextBlock textBlock)
        {
            double available = textBlock.ActualWidth;
            textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double natural = textBlock.DesiredSize.Width - textBlock.Margin.Left - textBlock.Margin.Right;

            return available < natural;
        }
    }
}
