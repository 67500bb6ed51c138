/*
 * Checkable view-mode status bar button that is shown only under the view-mode status bar option.
 * Its checked-state update is skipped while the widget is not visible.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HslAppModule;

internal class StatusBarViewModeUpdater : HslCheckableUpdater
{
    protected override void OnVisible(Widget widget)
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        if (frame.StatusBarState.IsStatusBarViewModeMenu)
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
        if (widget == null)
        {
            return;
        }

        // A collapsed or hidden widget skips the base update, so its checked state is not
        // refreshed.
        if (widget.Visibility != AttrType.Visibility.Visible)
        {
            return;
        }

        base.OnUpdate(widget, flag);
    }
}
