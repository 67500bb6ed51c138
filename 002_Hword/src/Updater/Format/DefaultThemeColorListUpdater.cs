/*
 * Fills a fixed-size, owner-drawn list of theme color presets. OnInit loads the theme color
 * library, caches the current library index and sets the number of visible rows. OnGetItemCount
 * reads the preset count from the active frame's UI helper, and OnGetSelectedIndex returns the
 * cached index.
 */
using Talretec.Controls;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;


namespace Hword.Updater.Format
{
    class DefaultThemeColorListUpdater : HwordListOwnerDrawUpdater
    {
        /// <summary>
        /// Set by OnInit, and -1 means no selection. It stays -1 before the first init or when the
        /// library fails to load.
        /// </summary>
        protected int currentIndex = -1;
        private const int DEFAULT_HEIGHT = 360;

        public DefaultThemeColorListUpdater()
        {
            ImageWidth = 224;
            ImageHeight = 24;
        }

        protected override void OnInit(Widget widget)
        {
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            if (helper == null)
                return;
            if (helper.LoadThemeLibrary((int)ThemeLibType.htltThemeColor))
            {
                currentIndex = helper.GetCurThemeLibraryIndex((int)ThemeLibType.htltThemeColor);
            }
            else
            {
                currentIndex = -1;
            }
            int number = OnGetItemCount("");
            List list = widget as List;
            // At most DEFAULT_HEIGHT / ImageHeight = 360 / 24 = 15 rows show. For example, 9
            // presets give 9 rows and 40 presets give 15.
            if (number < DEFAULT_HEIGHT / ImageHeight)
            {
                list.RowCount = number;
            }
            else
            {
                list.RowCount = DEFAULT_HEIGHT / ImageHeight;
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
            return helper.GetThemePresetItemCount((int)ComCommandIDDef.FormatApplyThemeColor, 0);
        }


        protected override int OnGetSelectedIndex(string id)
        {
            return currentIndex;
        }
    }
}
