/*
 * Selects the tab page that matches the current frame's ink brush type, or clears the selection
 * when that type is -1. If the widget, the Tab cast, the current frame or the UI helper is
 * missing, it returns early and leaves the tab untouched.
 */
namespace Hsl.Updater.Ink;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using HslAppModule;

class InkLineTabUpdater : HslUpdater
{
    protected override void OnUpdate(Widget widget, int flag)
    {
        if (widget == null)
        {
            return;
        }

        var tab = widget as Tab;
        if (tab == null)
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

        var lineType = uiHelper.GetInkBrushType();
        if (lineType == -1)
        {
            tab.SelectedIndex = -1;
        }
        else
        {
            // The brush type doubles as a child index, so type 2 makes the third page visible and
            // then selects it.
            tab.Children[lineType].Visibility = AttrType.Visibility.Visible;
            tab.SelectedIndex = lineType;
        }
    }
}
