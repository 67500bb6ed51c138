/*
 * Turns a button key, passed as the converter parameter, into an image from the application's
 * image manager for WPF bindings. Most keys map to a fixed file name and ignore the bound value.
 * The record, play and toggle keys pick an on or off image from a bool value. Unknown or missing
 * keys give null, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Hsl.Show.Recorder
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of bindings.
    /// </summary>
    public class HslButtonImageConverter : IValueConverter
    {
        /// <summary>
        /// 将对象转换为定制的按钮图像
        /// </summary>
        /// <param name="value">转换值</param>
        /// <param name="targetType">目标转换类型</param>
        /// <param name="parameter">参数：和转换哪个按钮图像有关</param>
        /// <param name="culture">本地化设置</param>
        /// <returns>基于不同关键字转换后的值</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string parameter becomes null here, matches no case, and leads to a null
            // result.
            string strParam = parameter as string;
            string imageName = null;
            // String switch matching is ordinal and case-sensitive, so "Play" or "RECORD" match
            // nothing.
            switch (strParam)
            {
                case "record":
                    {
                        // For this key, value must be a boxed bool; any other value, including
                        // null, makes the cast throw. true gives lg_recode_on.png and false gives
                        // lg_recode_off.png.
                        imageName = ((bool)value) ? "lg_recode_on.png" : "lg_recode_off.png";
                        break;
                    }
                case "pause":
                    {
                        // This and the following fixed keys never read value, so it may be null or
                        // of any type.
                        imageName = "lg_recordpause.png";
                        break;
                    }
                case "stop":
                    {
                        imageName = "lg_recordstop.png";
                        break;
                    }
                case "play":
                    {
                        // Same bool rule as record: value true gives lg_play_on.png and false
                        // gives lg_play_off.png.
                        imageName = ((bool)value) ? "lg_play_on.png" : "lg_play_off.png";
                        break;
                    }
                case "note":
                    {
                        imageName = "lg_slidenote.png";
                        break;
                    }
                case "camera":
                    {
                        imageName = "lg_camera.png";
                        break;
                    }
                case "mic":
                    {
                        imageName = "lg_mic.png";
                        break;
                    }
                case "preview":
                    {
                        imageName = "lg_preview.png";
                        break;
                    }
                case "prev":
                    {
                        imageName = "btn_preslide.png";
                        break;
                    }
                case "next":
                    {
                        imageName = "btn_nextslide.png";
                        break;
                    }
                case "arrow":
                    {
                        imageName = "lg_arrow.png";
                        break;
                    }
                case "bigArrow":
                    {
                        imageName = "lg_arrowbig.png";
                        break;
                    }
                case "laserSpot":
                    {
                        imageName = "lg_laser.png";
                        break;
                    }
                case "cat":
                    {
                        imageName = "lg_cat.png";
                        break;
                    }
                case "finger":
                    {
                        imageName = "lg_finger.png";
                        break;
                    }
                case "pen":
                    {
                        imageName = "lg_pen1.png";
                        break;
                    }
                case "signPen":
                    {
                        imageName = "lg_pen2.png";
                        break;
                    }
                case "markerPen":
                    {
                        imageName = "lg_pen3.png";
                        break;
                    }
                case "eraser":
                    {
                        imageName = "lg_eraser.png";
                        break;
                    }
                case "eraseAll":
                    {
                        imageName = "lg_eraserall.png";
                        break;
                    }
                case "yes":
                    {
                        imageName = "lg_stamp_1.png";
                        break;
                    }
                case "no":
                    {
                        imageName = "lg_stamp2.png";
                        break;
                    }
                case "up":
                    {
                        imageName = "lg_stamp3.png";
                        break;
                    }
                case "down":
                    {
                        imageName = "lg_stamp4.png";
                        break;
                    }
                case "good":
                    {
                        imageName = "lg_stamp5.png";
                        break;
                    }
                case "setup":
                    {
                        imageName = "lg_setting.png";
                        break;
                    }
                case "close":
                    {
                        imageName = "lg_close_presentation.png";
                        break;
                    }
                case "toggle":
                    {
                        // Also casts value to bool; false selects the off image and true the on
                        // image.
                        if (!(bool)value)
                            imageName = "btn_toggleoff.png";
                        else
                            imageName = "btn_toggleon.png";

                        break;
                    }
            }
            // Reached with null when no case matched, and returns null without calling the image
            // manager.
            if (string.IsNullOrEmpty(imageName))
                return null;

            // Looks the image up by file name; the result for a name the manager does not know
            // depends on the image manager.
            return HslApp.ImageManager.GetImage(imageName);
        }

        /// <summary>
        /// 将对象转换为原始值，不支持
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
