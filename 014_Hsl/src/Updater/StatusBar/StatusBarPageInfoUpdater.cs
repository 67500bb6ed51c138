/*
 * Shows the page info label under the page-info status bar option and fills it with the helper's
 * page info text. Unlike the zoom and master name panes, its visibility does not check for the
 * output print main layout.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl.Layout;

internal class StatusBarPageInfoUpdater : HslUpdater
{
    protected override void OnVisible(Widget widget)
    {
        HslFrame? frame = HslApp.Instance.Current;
        if (frame == null)
        {
            return;
        }

        if (frame.StatusBarState.IsStatusBarPageInfoMenu)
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

        // No extra formatting is applied; the helper's string becomes the caption as it is.
        label.Caption = uiHelper.GetStatusBarPageInfo();
    }
}
