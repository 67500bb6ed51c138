/*
 * Supplies updaters for theme and color-set commands, most with the base behavior unchanged, plus
 * a static helper that reports whether the current selection is free of tables. The default-theme
 * button's check state comes from comparing the gallery selection held by HslUpdateWidgetManager
 * (a group index and an item index) with the theme manager's default index and custom theme count.
 */
using System.Windows;
using Talretec.Controls.Widgets;
using Hsl.Define;

namespace Hsl.Updater.Format
{
    class SetDefaultThemeUpdater : ThemeListBaseUpdater
    {
        /// <summary>
        /// Reports DefaultTheme to ThemeListBaseUpdater as this updater's theme type.
        /// </summary>
        protected override Hsl.Define.HslDef.ThemeType GetThemeType()
        {
            return Hsl.Define.HslDef.ThemeType.DefaultTheme;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            HslFrame curFrame = HslApp.Instance.Current;
            if (curFrame == null)
                return;
            HslAppModule.HslMarker marker = curFrame.GetMarker();
            if (marker == null)
                return;
            Button button = widget as Button;
            if (button == null)
                return;

            // These stay at -1 and 0 when the marker has no theme manager, which leads into the
            // no-default branch.
            int defaultIndex = -1;
            int themeCount = 0;
            HslAppModule.HslThemeManagerProxy thememanager = marker.GetThemeManager();
            if (thememanager != null)
            {
                defaultIndex = thememanager.GetDefaultThemeIndex();
                themeCount = (int)thememanager.GetThemeCount(HslAppModule.ThemeType.TT_CUSTOM);
            }

            // With no default theme, the button is checked for the first item of the current-theme
            // group, or for the first item of the user group when it has no custom themes.
            if (defaultIndex == -1)
            {
                // 하나도 없을때도 기본테마가 선택되도록 한다.
                if ((HslUpdateWidgetManager.Instance.ThemeGroupIndex == (int)Hsl.Define.HslDef.ThemeType.CurrentTheme ||
                    (HslUpdateWidgetManager.Instance.ThemeGroupIndex == (int)Hsl.Define.HslDef.ThemeType.UserTheme && themeCount == 0)) &&
                    HslUpdateWidgetManager.Instance.ThemeItemIndex == 0)
                {
                    button.IsChecked = true;
                    return;
                }
            }
            else if (HslUpdateWidgetManager.Instance.ThemeGroupIndex == (int)Hsl.Define.HslDef.ThemeType.UserTheme && themeCount > 0 &&
                defaultIndex == HslUpdateWidgetManager.Instance.ThemeItemIndex)
            {
                button.IsChecked = true;
                return;
            }
            // Any other selection clears the check; the early returns above leave it untouched
            // when there is no frame, marker or button.
            button.IsChecked = false;
        }
    }

    internal class ApplyThemeSelectMasterUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class AddThemeNewMasterUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class RemoveThemeUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class ApplyColorSetAgreePageUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class ApplyColorSetAllPageUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class ApplyColorSetSelectPageUpdater : Hsl.Updater.HslUpdater
    {
    }

    internal class ApplyColorSetMasterUpdater : Hsl.Updater.HslUpdater
    { }
    internal class ApplyColorSetAllMasterUpdater : Hsl.Updater.HslUpdater
    { }
    internal class ApplyColorSetSelectLayoutUpdater : Hsl.Updater.HslUpdater
    { }
    internal class ApplyColorSetAllNoteUpdater : Hsl.Updater.HslUpdater
    { }
    internal class ApplyColorSetNoteUpdater : Hsl.Updater.HslUpdater
    { }
    internal class ApplyColorSetNoteMasterUpdater : Hsl.Updater.HslUpdater
    { }
    internal class ApplyColorSetHandoutMasterUpdater : Hsl.Updater.HslUpdater
    { }
    internal class EditColorSetUpdater : Hsl.Updater.HslUpdater
    { }
    internal class RemoveColorSetUpdater : Hsl.Updater.HslUpdater
    { }

    internal class IsEnableSelectObject
    {
        public static bool IsEnableSelectTable()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            HslAppModule.HslUIHelper uihelper = frame.GetUIHelper();
            if (uihelper == null)
                return false;

            // Returns false when a table is the single selected shape or is among several selected
            // shapes; with nothing selected it returns true, and without a frame or UI helper it
            // returns false.
            int selCount = frame.FrameProxy.GetSelectShapeCount();
            if (selCount == 1)
            {
                if (frame.FrameProxy.GetObjectTypeAtFirst() == (int)HslDef.ObjectType.Table)
                    return false;
            }
            else if (selCount > 1 && uihelper.IsObjectSelected((int)HslDef.ObjectType.Table) == true)
            {
                return false;
            }
            return true;
        }
    }
}
