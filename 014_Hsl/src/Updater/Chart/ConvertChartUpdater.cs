/*
 * Shows the widget only when the current frame's helper reports IsVtChart as true, and hides it
 * otherwise. This replaces the enabled-based rule of ChartVisibleUpdater. A null widget, frame or
 * helper changes nothing.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HslAppModule;

namespace Hsl.Updater.Chart
{
    class ConvertChartUpdater : ChartVisibleUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (widget == null) return;
            var frame = HslApp.Instance.Current as HslFrame;
            if (frame == null) return;
            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            if (uiHelper.IsVtChart())
                widget.Visibility = AttrType.Visibility.Visible;
            else
                widget.Visibility = AttrType.Visibility.Hidden;
        }
    }
}
