/*
 * Shows the master name label under the master-name status bar option and collapses it in the
 * output print main layout. Its caption is the name that the UI helper returns. A missing label,
 * frame or helper leaves the widget as it was.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl.Layout;

internal class StatusBarMasterNameUpdater : HslUpdater
{
    protected override void OnVisible(Widget widget)
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        // OSP 인쇄 모드에서는 보이지 않는다
        if (frame.LayoutManager.GetActiveLayoutType() == HslLayoutManager.LayoutTypeWpOutputPrintMain)
        {
            widget.Visibility = AttrType.Visibility.Collapsed;
            return;
        }

        if (frame.StatusBarState.IsStatusBarMasterNameMenu)
        {
            widget.Visibility = AttrType.Visibility.Visible;
        }
        else
        {
            widget.Visibility = AttrType.Visibility.Collapsed;
        }
    }

    protected override void OnUpdate(Widget widget, int flag)
    {
        var label = widget as Label;
        if (label == null)
        {
            return;
        }

        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        var uiHelper = frame.GetUIHelper();
        if (uiHelper == null)
        {
            return;
        }

        var masterName = uiHelper.GetStatusBarMasterName();
        // The name is shown bare here, while the menu updater puts it in brackets after a label.
        label.Caption = masterName;
    }
}
