/*
 * Shows or hides the download-themes item based on how many files sit in the theme folder. The
 * folder is resolved once at construction, and each visibility check lists its files again, so
 * newly added themes take effect on the next check. With the TalroTo option set, the item is
 * collapsed before any counting.
 */
using Talretec.Controls.Views;
using Hsl.Define;
using Hsl.Messenger;
using HslAppModule;
using System.IO;

namespace Hsl.Updater.View
{
    class DownloadThemesUpdater : HslUpdater
    {
        /// <summary>
        /// Visibility threshold: up to 7 files keeps the item visible, and 8 or more collapses it.
        /// </summary>
        int defaultThemeCount = 7;
        /// <summary>
        /// Holds the file count from the most recent visibility check; it is overwritten on each
        /// call.
        /// </summary>
        int themeCount;
        string folderPath = string.Empty;
        DirectoryInfo dirInfo;

        public DownloadThemesUpdater()
        {
            // Resolved once, so a later change to the theme path setting is not picked up by an
            // existing instance.
            folderPath = HslBasePath.GetFilePath(HslBasePath.TYPE_THEME);
            dirInfo = new DirectoryInfo(folderPath);
        }

        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            // The TalroTo option always hides the item, whatever the theme count.
            if ((widget != null) &&
                (widget.Engine.Framework.IsOption("TalroTo")))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
                return;
            }

            // Lists the files afresh on each call; DirectoryInfo.GetFiles throws
            // DirectoryNotFoundException when the folder does not exist.
            var arrFile = dirInfo.GetFiles();
            themeCount = arrFile.GetLength(0);
            // Example: 8 files is more than 7, so the item is collapsed; with exactly 7 it stays
            // visible.
            if (themeCount > defaultThemeCount)
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            else
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
        }
    }
}
