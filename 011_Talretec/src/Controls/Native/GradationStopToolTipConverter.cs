/*
 * Builds tooltip text for a gradient stop in a multi-binding: values[0] must be the slider and
 * values[1] the stop's item container. The result is the slider's GradientStopToolTip followed by
 * the stop's 1-based position in the enclosing ListBox. It returns null if fewer than two values
 * arrive, the first is not a slider, or no ListBox ancestor exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Talretec.Controls.Native
{
    public sealed class GradationStopToolTipConverter : IMultiValueConverter
    {
        #region IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Length < 2)
            {
                return null;
            }
            GradationSliderImpl control = values[0] as GradationSliderImpl;
            if (control == null)
            {
                return null;
            }
            ListBox listBox = Util.FindParent<ListBox>(values[1] as DependencyObject);
            if (listBox == null)
            {
                return null;
            }
            // IndexFromContainer is zero-based, so the third stop shows 3; a container the list
            // does not own gives -1, which shows 0.
            int index = listBox.ItemContainerGenerator.IndexFromContainer(values[1] as DependencyObject) + 1;
            return control.GradientStopToolTip + index.ToString();
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The conversion is one-way; the tooltip is never converted back.
            throw new NotImplementedException();
        }

        #endregion
    }
}
