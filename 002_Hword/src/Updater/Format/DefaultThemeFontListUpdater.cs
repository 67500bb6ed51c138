/*
 * Backs the owner-drawn theme font list, whose items are 158 by 63 pixels. OnInit loads the theme
 * font library and caches its current index. OnGetItemCount reads the preset count from the active
 * frame's UI helper, and OnGetSelectedIndex reports the cached index. Unlike the color and theme
 * lists, this updater never changes the list's row count.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;


namespace Hword.Updater.Format
{
    class DefaultThemeFontListUpdater : HwordListOwnerDrawUpdater
    {
        protected int currentIndex = -1;

        public DefaultThemeFontListUpdater()
        {
            ImageWidth = 158;
            ImageHeight = 63;
        }

        protected override void OnInit(Widget widget)
        {
            HwordUIHelper helper = HwordFrame.GetUIHelper();
            // A missing helper returns before currentIndex is touched, so it keeps its prior
            // value.
            if (helper == null)
                return;
            if (helper.LoadThemeLibrary((int)ThemeLibType.htltThemeFont))
                currentIndex = helper.GetCurThemeLibraryIndex((int)ThemeLibType.htltThemeFont);
            else
            {
                currentIndex = -1;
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
            return helper.GetThemePresetItemCount((int)ComCommandIDDef.FormatApplyThemeFont, 0);

        }

        protected override int OnGetSelectedIndex(string id)
        {
            return currentIndex;
        }
    }
}
