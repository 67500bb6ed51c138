/*
 * Wraps SplashScreenImpl. On construction it finds the logo XAML and ci.png for the app, theme and
 * culture, and has the window compose its background from them. Files are searched on disk under
 * the executable's UxXml folder, in the given theme and then in the default theme, with culture
 * subfolders tried before plain ones. A missing logo falls back to an embedded pack resource, and
 * a missing ci.png to no image. The remaining members forward to the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media;

using Talretec.Frame;
using Talretec.SplashScreen.Native;
using Talretec.Util;

namespace Talretec.SplashScreen
{
    public sealed class SplashScreen : IDisposable
    {
        /// <summary>
        /// Null after Dispose.
        /// </summary>
        SplashScreenImpl splashImpl = null;
        string AppLogoImageUri { get; set; }
        string CIImageUri { get; set; }

        public bool IsActive
        {
            get { return this.splashImpl.IsActive; }
        }

        public double Progress
        {
            get { return this.splashImpl.Progress; }
            set { this.splashImpl.Progress = value; }
        }

        public SplashScreen(string appName, string uxXmlName, string defaultUxXmlName, string cultureName, bool isRtl, string exeDir, Rect rect)
        {
            splashImpl = new SplashScreenImpl(appName, rect);
            AppLogoImageUri = GetImageUri(appName, uxXmlName, defaultUxXmlName, cultureName, isRtl, exeDir, appName + "_logo.xaml");
            // For the theme named by Drameza2020EasterEgg.ThemeName, the progress label and arc
            // are hidden and no ci.png is looked up, so only the logo is drawn.
            if (uxXmlName.Equals(Drameza2020EasterEgg.ThemeName) == true)
            {
                this.splashImpl.ProgressVisible = false;
            }
            else
            {
                CIImageUri     = GetImageUri(appName, uxXmlName, defaultUxXmlName, cultureName, isRtl, exeDir, "ci.png");
            }
            this.splashImpl.DrawBackgroundImage(AppLogoImageUri, CIImageUri);
        }

        public void Dispose()
        {
            if (splashImpl != null)
            {
                splashImpl.Dispose();
                splashImpl = null;
            }
            AppLogoImageUri = null;
            CIImageUri = null;
        }


        /// <summary>
        /// The window's constructor sets Background to a transparent brush, so this check passes
        /// unless Background was cleared later; the starting progress is applied before the window
        /// is shown.
        /// </summary>
        public void Show(double progress = 0)
        {
            if (this.splashImpl.Background != null)
            {
                splashImpl.Progress = progress;
                this.splashImpl.Show();
            }
        }

        /// <summary>
        /// Recomposes the background from the paths found at construction; the file search is not
        /// repeated.
        /// </summary>
        public void ChangeSplashImage()
        {
            this.splashImpl.DrawBackgroundImage(AppLogoImageUri, CIImageUri);
        }

        public void Close()
        {
            this.splashImpl.Close();
        }

        public void Hide()
        {
            this.splashImpl.Hide();
        }

        /// <summary>
        /// Composes a fresh image from the same paths on each call.
        /// </summary>
        public ImageSource GetSplashScreenImage()
        {
            var brush = splashImpl.GetBackgroundImage(AppLogoImageUri, CIImageUri, true);
            if (brush != null)
            {
                return brush.ImageSource;
            }

            return null;
        }

        /// <summary>
        /// Cultures are tried in the order cultureName, then RTL when isRtl is set, then no culture
        /// subfolder. For each culture the order is the theme's app folder, the theme's Common
        /// folder, the default theme's app folder, then the default theme's Common folder. For
        /// exeDir D:\App\, theme Dark, app Foo, culture en-US and file Foo_logo.xaml, the first
        /// candidate is D:\App\UxXml\Dark\Foo\Image\en-US\Foo_logo.xaml. exeDir is concatenated
        /// directly, so it needs its trailing separator.
        /// </summary>
        private string GetImageUri(string appName, string uxXmlName, string defaultUxXmlName, string cultureName, bool isRtl, string exeDir, string fileName)
        {
            StringBuilder szBuilder = new StringBuilder();

            // Each base folder's existence is checked once and reused for every culture; null
            // means it has not been checked yet.
            bool? isExistAppDirBase = null;
            bool? isExistCommonDirBase = null;
            bool? isExistAppDirDefault = null;
            bool? isExistCommonDirDefault = null;
            
            List<string> cultures = new List<string>();
            cultures.Add(cultureName);
            if (isRtl)
            {
                cultures.Add("RTL");
            }
            // A null culture stands for the base Image folder with no subfolder.
            cultures.Add(null);
            foreach (var culture in cultures)
            {
                if(isExistAppDirBase == null)
                {
                    // The builder is still empty on the first pass, so no Clear is needed before
                    // this append.
                    szBuilder.AppendFormat("{0}UxXml\\{1}\\{2}\\Image", exeDir, uxXmlName, appName);
                    isExistAppDirBase = Directory.Exists(szBuilder.ToString());
                }

                // Includes {appName} and support localization.
                if(isExistAppDirBase == true)
                {
                    szBuilder.Clear();
                    szBuilder.AppendFormat("{0}UxXml\\{1}\\{2}\\Image\\{3}{4}", exeDir, uxXmlName, appName, culture != null? culture + "\\": String.Empty, fileName);
                    if (File.Exists(szBuilder.ToString()) == true)
                    {
                        return szBuilder.ToString();
                    }
                }
                if (isExistCommonDirBase == null)
                {
                    szBuilder.Clear();
                    szBuilder.AppendFormat("{0}UxXml\\{1}\\Common\\Image", exeDir, uxXmlName);
                    isExistCommonDirBase = Directory.Exists(szBuilder.ToString());
                }
                // Includes {commmon} and support localization.
                if (isExistCommonDirBase == true)
                {
                    szBuilder.Clear();
                    szBuilder.AppendFormat("{0}UxXml\\{1}\\Common\\Image\\{2}{3}", exeDir, uxXmlName, culture != null ? culture + "\\" : String.Empty, fileName);
                    if (File.Exists(szBuilder.ToString()) == true)
                    {
                        return szBuilder.ToString();
                    }
                }


                if (isExistAppDirDefault == null)
                {
                    szBuilder.Clear();
                    szBuilder.AppendFormat("{0}UxXml\\{1}\\{2}\\Image", exeDir, defaultUxXmlName, appName);
                    isExistAppDirDefault = Directory.Exists(szBuilder.ToString());
                }

                // Includes {appName} and support localization.
                if (isExistAppDirDefault == true)
                {
                    szBuilder.Clear();
                    szBuilder.AppendFormat("{0}UxXml\\{1}\\{2}\\Image\\{3}{4}", exeDir, defaultUxXmlName, appName, culture != null ? culture + "\\" : String.Empty, fileName);
                    if (File.Exists(szBuilder.ToString()) == true)
                    {
                        return szBuilder.ToString();
                    }
                }
                if (isExistCommonDirDefault == null)
                {
                    szBuilder.Clear();
                    szBuilder.AppendFormat("{0}UxXml\\{1}\\Common\\Image", exeDir, defaultUxXmlName);
                    isExistCommonDirDefault = Directory.Exists(szBuilder.ToString());
                }
                // Includes {commmon} and support localization.
                if (isExistCommonDirDefault == true)
                {
                    szBuilder.Clear();
                    szBuilder.AppendFormat("{0}UxXml\\{1}\\Common\\Image\\{2}{3}", exeDir, defaultUxXmlName, culture != null ? culture + "\\" : String.Empty, fileName);
                    if (File.Exists(szBuilder.ToString()) == true)
                    {
                        return szBuilder.ToString();
                    }
                }
            }

            // Only files other than ci.png fall back to the embedded image, taken from a ko-KR
            // folder when that culture is requested. For ci.png the result is null, and
            // GetBackgroundImage then draws no image file.
            if ("ci.png" != fileName)
            {
                // not search resource in local directory. default is default uxxml theme
                if (cultureName == "ko-KR")
                {
                    return String.Format("pack://application:,,,/Talretec.Foundation.UI;component/Images/ko-KR/{0}", fileName);
                }
                else
                {
                    return String.Format("pack://application:,,,/Talretec.Foundation.UI;component/Images/{0}", fileName);
                }
            }

            return null;
        }
    }
}
