/*
 * Hashes a string into GUID text and measures how wide a string renders, either with GDI+ and its
 * default font or with a WPF typeface.
 */
using Talretec.Controls;
using System;
using System.Drawing;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Media;

namespace Talretec.Util
{
    public class TextUtil
    {
        #region MD5

        /// <summary>
        /// MD5 방식으로 문자열을 변환
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ConvertToGuid(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Encoding.Default depends on runtime and system, so the same input can hash
                // differently elsewhere. The Guid constructor reorders the first eight bytes, so
                // the text is not the MD5 hex in byte order.
                Guid retVal = new Guid(md5.ComputeHash(Encoding.Default.GetBytes(input)));
                return retVal.ToString();
            }
        }

        #endregion MD5

        #region GetWidthOfString

        public static double GetWidthOfString(string element)
        {
            // The 1×1 bitmap only supplies a Graphics to measure with; the pixel width is then
            // converted to DIPs.
            Bitmap bitmap = new Bitmap(1, 1);
            Graphics graphics = Graphics.FromImage(bitmap);
            SizeF size = new SizeF();

            size = graphics.MeasureString(element, System.Drawing.SystemFonts.DefaultFont);

            bitmap.Dispose();

            graphics.Dispose();

            return CoordinateUtil.PixelToDip(size.Width, true);
        }

        public static double GetWidthOfString(string element, CultureInfo cultureInfo, FlowDirection direction,
            System.Windows.Media.FontFamily fontFamily, double fontSize)
        {
            FormattedText text =
                new FormattedText(element, cultureInfo, direction,
                    new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), fontSize,
                    System.Windows.Media.Brushes.Black, CoordinateUtil.PixelsPerDip);

            // Width leaves out trailing whitespace, and the brush has no effect on it.
            return text.Width;
        }

        #endregion GetWidthOfString
    }
}
