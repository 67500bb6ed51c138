/*
 * Drives the owner-drawn document theme gallery. OnInit loads the theme library, caches the
 * current theme's index for OnGetSelectedIndex, and shrinks the list when there are few presets.
 * OnGetItemCount reads the preset count from the active frame's UI helper.
 */
using Talretec.Controls;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;


namespace Hword.Updater.Format
{
    class DefaultThemeListUpdater : HwordListOwnerDrawUpdater
    {
        /// <summary>
        /// Stays -1 until OnInit finds the library loaded.
        /// </summary>
        protected int currentIndex = -1;

        public DefaultThemeListUpdater()
        {
            ImageWidth = 88;
            ImageHeight = 83;
        }

        protected override void OnInit(Widget widget)
        {
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
                return;
            if (helper.LoadThemeLibrary((int)ThemeLibType.htltTheme))
            {
                currentIndex = helper.GetCurThemeLibraryIndex((int)ThemeLibType.htltTheme);
            }
            else
            {
                currentIndex = -1;
            }
            int number = OnGetItemCount("");
            // Fewer than 24 presets (6 rows of 4) set RowCount to number / 4 with integer
            // division. For example, 10 presets give 2 rows and 3 presets give 0. With 24 or more,
            // RowCount keeps its configured value.
            if (number < 6 * 4)//折叠状态
            {
                List list = widget as List;
                if (list == null)
                    return;
                list.RowCount = number / 4;
            }
        }

        protected override int OnGetItemCount(string id)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
                return 0;
            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
                return 0;
            return helper.GetThemePresetItemCount((int)ComCommandIDDef.FormatApplyTheme, 0);
        }

        protected override int OnGetSelectedIndex(string id)
        {
            return currentIndex;
        }
    }
}
