/*
 * Shows or collapses a widget for downloading more themes. The constructor counts the files in the
 * shared DocTheme folder once. OnVisible compares that count with defaultThemeCount each time
 * visibility is refreshed.
 */
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;


namespace Hword.Updater.Format
{
    /// <summary>
    /// The download link shows only when no extra themes are installed beyond the 7 defaults, and
    /// never under TalroTo.
    /// </summary>
    class DownloadThemesUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Fixed at construction, so themes installed later are not counted.
        /// </summary>
        private int themeCount;
        private int defaultThemeCount = 7;
        public DownloadThemesUpdater()
        {
            string themePath = PathUtil.PathToAbsolute("${App}\\Shared\\DocTheme\\");
            DirectoryInfo di = new DirectoryInfo(themePath);
            // Counts every top-level file, whatever its type. If the folder is missing, GetFiles
            // throws DirectoryNotFoundException here.
            FileInfo[] fis = di.GetFiles();
            themeCount = fis.GetLength(0);
        }

        public override bool IsVisible(Widget widget)
        {

            // Checks only the option; OnVisible applies the theme count.
            return !widget.Engine.Framework.IsOption("TalroTo");
        }

        protected override void OnVisible(Widget widget)
        {
            if (IsVisible(widget))
            {
                // With defaultThemeCount at 7, eight or more files collapse the widget and seven
                // or fewer show it.
                if (themeCount > defaultThemeCount)
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                }
                else
                {
                    widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
                }
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
        }
    }
}
