/*
 * Enables the widget only while the recent-file list has at least one entry. The frame site
 * setting decides which count is used.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;


using static Talretec.Foundation.Interface.AttrType;

namespace Hword.Updater.File
{
    class DeleteNonFileUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null && widget is MenuItemBase) return;

            bool UseOtherAppRecentFileList = widget.Engine.FrameSite.UseOtherAppRecentFileList;

            // The flag picks whether null or this app's name is passed to the recent manager. A
            // count of 0 from either call disables the widget.
            int recentFileCount = UseOtherAppRecentFileList ? widget.Engine.RecentManager.GetRecentFileListInfos(null).Count : widget.Engine.RecentManager.GetRecentFileListInfos(widget.Engine.PathManager.AppName).Count;
			bool bIsEnable = recentFileCount > 0 ? true : false;
			
			widget.IsEnabled = bIsEnable;
        }
    }
}
