/*
 * Value converters for section and thumbnail XAML bindings. They build section captions and header
 * tooltips from caption, count and flow direction, look up a section's new-item flag, and pick an
 * expand or collapse tooltip. Others load frozen images from URI strings, compare a number against
 * a parameter, and place a line's start by an index number. The caption, new-item and header
 * converters throw on a wrong value count and return an empty string or false while any input is
 * DependencyProperty.UnsetValue. Every ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using System.Collections.ObjectModel;

using Lannelia.Controls.ViewModel;
using Hsl.Controls.Util;
using Talretec.Controls;

namespace Lannelia.Controls.Widget
{
    public class LanneliaSectionCaptionValueConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members
        /// <summary>
        /// Xaml에 표시될 컨트롤의 text에 손보기 위한 값 변환
        /// </summary>
        /// <param name="values">LanneliaSectionGalleryCtrl의 this, Caption, Count, IsExpanded, 캡션 TextBlock 5개 값</param>
        /// <returns>변환된 값</returns>

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A wrong value count throws; any unset value yields an empty caption.
            if (values.Length != 5)
            {
                throw new NotImplementedException();
            }
            else if (values[0] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }
            else if (values[1] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }
            else if (values[2] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }
            else if (values[3] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }
            else if (values[4] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }

            // The TextBlock is read only for its FlowDirection.
            TextBlock captionTextBlock = values[4] as TextBlock;
            if (captionTextBlock == null)
            {
                return string.Empty;
            }

            // The cast throws if the caption value is not a string.
            string convertedStr = (string)values[1];

            // An expanded section shows the bare caption; a collapsed one appends its count. For
            // example, caption "Intro" with count 3 gives "Intro (3)" left to right, while right
            // to left uses its own format.
            if ((bool)values[3] == false)
            {
                if (captionTextBlock.FlowDirection == FlowDirection.RightToLeft)
                {
                    convertedStr = string.Format("({0} ({1}", convertedStr, values[2]);
                }
                else
                {
                    convertedStr = string.Format("{0} ({1})", convertedStr, values[2]);
                }
            }

            return convertedStr;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    /// <summary>
    /// LanneliaSectionGalleryCtrlItemTemplate.xaml에 IsNewItemExist값 변경을 알리는 Data Binding Convert 클래스
    /// </summary>
    public class LanneliaSectionIsNewItemExistConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members
        /// <summary>
        /// 섹션 Guid에 해당하는 섹션 아이템의 IsExistNewItem 값 반환
        /// </summary>
        /// <param name="values">섹션 Guid, 섹션 아이템 목록 2개 값</param>
        /// <returns>새 아이템 존재 여부</returns>

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A wrong value count throws; an unset GUID or list means no new item.
            if (values.Length != 2)
            {
                throw new NotImplementedException();
            }
            else if (values[0] == DependencyProperty.UnsetValue)
            {
                return false;
            }
            else if (values[1] == DependencyProperty.UnsetValue)
            {
                return false;
            }

            // A null list returns false, but a value of another type makes the cast throw.
            ObservableCollection<LanneliaSectionItem> sectionItems = (ObservableCollection<LanneliaSectionItem>)values[1];
            if (sectionItems == null)
            {
                return false;
            }

            bool isExistNewItem = false;
            foreach (LanneliaSectionItem item in sectionItems)
            {
                // The GUID value is compared as text and the first matching section decides; with
                // no match the result is false.
                if (item.Guid == values[0].ToString())
                {
                    isExistNewItem = item.IsExistNewItem;
                    break;
                }
            }

            return isExistNewItem;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }

    public class LanneliaButtonToolTipConverter : IValueConverter
	{
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Unboxing throws if the bound value is null or not a bool.
			bool isExpanded = (bool)value;
			string toolTipKey = "IDS_ExpandSection";

			if (isExpanded == true)
			{
				toolTipKey = "IDS_CollapseSection";
			}
			// Expanded sections get the collapse text and collapsed ones the expand text, both
			// read from the string manager by key.
			return LanneliaControlEngineSite.Instance.Engine.StringManager.GetString(toolTipKey, false);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
		#endregion
	}

    
    public class LanneliaSectionHeaderTooltipConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members
        /// <summary>
        /// Xaml에 표시될 컨트롤의 text에 손보기 위한 값 변환
        /// </summary>
        /// <param name="values">LanneliaSectionGalleryCtrl의 this, Caption, Count, 헤더 Grid 4개 값</param>
        /// <returns>변환된 값</returns>

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A wrong value count throws; any unset value yields an empty tooltip.
            if (values.Length != 4)
            {
                throw new NotImplementedException();
            }
            else if (values[0] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }
            else if (values[1] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }
            else if (values[2] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }
            else if (values[3] == DependencyProperty.UnsetValue)
            {
                return string.Empty;
            }

            Grid headerGrid = values[3] as Grid;
            if (headerGrid == null)
            {
                return string.Empty;
            }

            string convertedStr = (string)values[1];

            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            string format = "IDS_SectionHeaderTooltipFormat";
            // The format key follows the header grid's flow direction, so right-to-left layouts
            // get their own localized format.
            if (headerGrid.FlowDirection == System.Windows.FlowDirection.RightToLeft)
            {
                format = "IDS_SectionHeaderTooltipRTLFormat";
            }

            string msg = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString(format);
            if (!string.IsNullOrEmpty(msg))
            {
                // The localized format takes the caption as {0} and the count as {1}; a null or
                // empty format leaves the tooltip empty.
                builder.AppendFormat(msg, convertedStr, values[2]);
            }

            return builder.ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    public class LanneliaUriToImageConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value가 null인 경우
            // 작성 완료되지 않은 Asset일 때 호출될 수 있음.
            if (value == null)
            {
                return null;
            }

            // An empty string also yields no image.
            if (!string.IsNullOrEmpty(value.ToString()))
            {
                System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
                image.BeginInit();
                // Uri(string) throws for a relative or malformed value, so the value must be an
                // absolute URI or file path.
                image.UriSource = new Uri(value.ToString());
                // OnLoad reads the whole image during EndInit, so the source file is not held open
                // afterwards. IgnoreImageCache rereads it even if that URI was loaded before, so a
                // changed file shows its new content.
                image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                image.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.IgnoreImageCache;
                image.EndInit();
                // A frozen bitmap is read-only and can be used from other threads.
                image.Freeze();
                return image;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
   }

    /// <summary>
    /// 값보다 큰 경우 true 반환 (같은 경우 포함)
    /// </summary>
    public class LanneliaIsGreaterThanConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((double)value >= System.Convert.ToDouble(parameter))
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }

    /// <summary>
    /// LanneliaHiddenLine Start (px)
    /// </summary>
    public class LanneliaHiddenLineOriginConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members
        /// <summary>
        /// 인덱스 텍스트 위치에 맞춘 줄의 시작 X 좌표 계산
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects the Line, its default start X as a double, and the index as an int, in that
            // order.
            if (values.Length != 3)
            {
                throw new NotImplementedException();
            }

            // Each fallback below returns this default when the line, its Grid parent, or a
            // TextBlock inside that Grid is missing.
            double lineDefaultStartX = (double)values[1];
            System.Windows.Shapes.Line line = values[0] as System.Windows.Shapes.Line;
            if (line == null)
            {
                return lineDefaultStartX;
            }

            Grid parent = line.Parent as Grid;
            if (parent == null)
            {
                return lineDefaultStartX;
            }

            TextBlock indexTextBlock = HslSearchControl.GetDescendantByType(parent, typeof(TextBlock)) as TextBlock;
            if (indexTextBlock == null)
            {
                return lineDefaultStartX;
            }

            int index = (int)values[2];
            // The index is measured in the text block's own font, so the width matches the number
            // it shows.
            FormattedText indexText = new FormattedText(index.ToString(), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(indexTextBlock.FontFamily, indexTextBlock.FontStyle, indexTextBlock.FontWeight, indexTextBlock.FontStretch), indexTextBlock.FontSize, Brushes.Black, CoordinateUtil.PixelsPerDip);
            Point offset = indexTextBlock.TranslatePoint(new Point(0, 0), parent);

            if (indexTextBlock.HorizontalAlignment == HorizontalAlignment.Right)
            {
                // For right-aligned text, take the block's left x plus the default start minus the
                // number's width: block at x 4, default 30 and width 12 give 22. Otherwise the
                // line starts at the block's left edge.
                return (offset.X + (lineDefaultStartX - indexText.Width));
            }
            else
            {
                return offset.X;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
