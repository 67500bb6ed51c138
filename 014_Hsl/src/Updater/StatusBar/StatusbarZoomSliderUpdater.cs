/*
 * Shows the zoom slider under the zoom slider status bar option and collapses it in the output
 * print main layout. It sets the slider's upper limit before the base number update writes the
 * value.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl;
using Hsl.Layout;

class StatusBarZoomSliderUpdater : HslNumberEditableUpdater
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

    protected override void OnUpdate(Widget widget, int flag)
    {
        var slider = widget as Slider;
        if (slider == null)
        {
            return;
        }

        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        // The SsMain layout caps the slider at 200; every other layout, including the print
        // layout, allows 400.
        if (frame.LayoutManager.GetActiveLayoutType() == HslLayoutManager.LayoutTypeSsMain)
        {
            slider.Max = 200;
        }
        else
        {
            slider.Max = 400;
        }

        // Max is assigned before the base update runs, so that update sees the cap for the current
        // layout.
        base.OnUpdate(widget, flag);
    }
}
