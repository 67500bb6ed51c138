/*
 * Shows the zoom-increase pane only when the zoom slider status bar option is on. It collapses the
 * pane otherwise, and always in the output print main layout. With no current frame, the
 * visibility is left as it was.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl.Layout;

class PaneZoomIncUpdater : HslUpdater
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

        if (frame.StatusBarState.IsStatusBarZoomInOutSliderMenu)
        {
            widget.Visibility = AttrType.Visibility.Visible;
        }
        else
        {
            widget.Visibility = AttrType.Visibility.Collapsed;
        }
    }
}
