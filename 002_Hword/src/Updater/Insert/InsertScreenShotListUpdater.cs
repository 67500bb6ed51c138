/*
 * Lists open windows as screenshot thumbnails. OnInitList enumerates the windows into the windows
 * field. The count, caption and image callbacks all index that snapshot by itemIndex within a
 * single group 0.
 */
using System;
using System.Collections.Generic;
using static Talretec.Controls.Framework;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;


namespace Hword.Updater.Insert
{
    class InsertScreenShotListUpdater : HwordListOwnerDrawUpdater
    {
        IList<KeyValuePair<string, IntPtr>> windows = null;
        protected override IntPtr OnGetDrawItem(int groupIndex, int itemIndex)
        {
            return ScreenShotUtil.CreateWindowScreenShot(windows[itemIndex].Value);
        }

        protected override string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            return windows[itemIndex].Key;
        }

        protected override void OnCheckItemCount(List list)
        {
            // Clears all list items whenever the item count is checked.
            list.Clear();
        }

        protected override void OnInitList(List list)
        {
            base.OnInitList(list);
            // Must run before OnGetItemCount or the draw callbacks, because they dereference
            // windows and would fail while it is null.
            windows = ScreenShotUtil.EnumWindows();
        }

        protected override int OnGetItemCount(string id)
        {
            return windows.Count;
        }

        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            return -1;
        }
    }
}
