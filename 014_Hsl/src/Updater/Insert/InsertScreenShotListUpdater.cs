/*
 * Fills an owner-drawn list with window screenshots. OnInitList stores the pairs that
 * ScreenShotUtil.EnumWindows returns. Each item then reads the same index into that list: the
 * pair's Key becomes the caption, and its handle Value goes to CreateWindowScreenShot for the
 * image.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;

using TalretecOfficeModule;
using HslAppModule;

namespace Hsl.Updater.Insert
{
    class InsertScreenShotListUpdater : HslListOwnerDrawUpdater
    {
        protected override IntPtr OnGetDrawItem(int groupIndex, int itemIndex, int etcInfo)
        {
            return ScreenShotUtil.CreateWindowScreenShot(windows[itemIndex].Value);
        }

        protected override String OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            return windows[itemIndex].Key;
        }

        protected override void OnCheckItemCount(List list)
        {
            list.Clear();
        }

		protected override void OnInitList(List list)
		{
			base.OnInitList(list);

			// Item count, captions and images all read this field, so they depend on OnInitList
			// having run first.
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

        private IList<KeyValuePair<string, IntPtr>> windows;
    }
}
