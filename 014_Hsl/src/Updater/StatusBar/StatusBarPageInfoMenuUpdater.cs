/*
 * Checks the page-info menu item from the status bar state. Its caption is the IDS_PageInfo string
 * followed by the helper's page info text in brackets.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HslAppModule;

class StatusBarPageInfoMenuUpdater : HslCheckableUpdater
{
    protected override void OnUpdate(Widget widget, int flag)
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        HslUIHelper? uiHelper = frame.GetUIHelper();
        if (uiHelper == null)
        {
            return;
        }

        // The base update runs only once both the frame and the helper exist; without them the
        // item is not refreshed at all.
        base.OnUpdate(widget, flag);

        var menuItemBase = widget as MenuItemBase;
        if (menuItemBase == null)
        {
            return;
        }

        // If the page info text is 3/10, the caption is the localized label, two spaces, then
        // [3/10].
        menuItemBase.Caption = string.Format("{0}  [{1}]", HslApp.StringManager.GetString("IDS_PageInfo"),
                uiHelper.GetStatusBarPageInfo());
    }

    protected override bool OnIsChecked()
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return false;
        }

        return frame.StatusBarState.IsStatusBarPageInfoMenu;
    }
}
