/*
 * Checks the master-name menu item from the status bar state. Its caption is the IDS_MasterName
 * string followed by the current master name in brackets.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HslAppModule;

class StatusBarMasterNameMenuUpdater : HslCheckableUpdater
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

        // With a master name of Title, the caption is the localized label, two spaces, then
        // [Title].
        menuItemBase.Caption = string.Format("{0}  [{1}]", HslApp.StringManager.GetString("IDS_MasterName"), uiHelper.GetStatusBarMasterName());
    }

    protected override bool OnIsChecked()
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return false;
        }

        return frame.StatusBarState.IsStatusBarMasterNameMenu;
    }
}
