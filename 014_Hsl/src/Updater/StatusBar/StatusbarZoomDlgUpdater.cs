/*
 * Shows the zoom button under the zoom in/out status bar option and collapses it in the output
 * print main layout. Its caption is the current zoom followed by a percent sign. A missing button,
 * frame or helper leaves the caption as it was.
 */
namespace Hsl.Updater.StatusBar;

using Hsl;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Layout;

class StatusBarZoomDlgUpdater : HslUpdater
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

        if (frame.StatusBarState.IsStatusBarZoomInOutMenu)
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
        var button = widget as Button;
        if (button == null)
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

        var zoomCaption = new System.Text.StringBuilder();
        // For a zoom of 150 the caption becomes 150%. AppendFormat without a provider formats the
        // value with the current culture.
        zoomCaption.AppendFormat("{0}%", uiHelper.GetZoom());

        button.Caption = zoomCaption.ToString();
    }
}
