/*
 * Shows the fit-to-page pane under the zoom-fit status bar option and collapses it in the output
 * print main layout. It sets the caption and tooltip from the IDS_FitToWindow string. Visibility
 * is left unchanged when there is no current frame.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl.Layout;

class PaneZoomFitPageUpdater : HslUpdater
{
    protected override void OnVisible(Widget widget)
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        // OSP 인쇄 모드에서는 보이지 않는다.
        if (frame.LayoutManager.GetActiveLayoutType() == HslLayoutManager.LayoutTypeWpOutputPrintMain)
        {
            widget.Visibility = AttrType.Visibility.Collapsed;
            return;
        }

        if (frame.StatusBarState.IsStatusBarZoomFitMenu)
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
        // The base update runs even without a current frame; only the text assignment below
        // depends on one.
        base.OnUpdate(widget, flag);

        if (HslApp.Instance.Current == null)
        {
            return;
        }

        var button = widget as Button;
        if (button == null)
        {
            return;
        }

        button.Caption = HslApp.StringManager.GetString("IDS_FitToWindow");
        button.ToolTip = HslApp.StringManager.GetString("IDS_FitToWindow");
    }
}
