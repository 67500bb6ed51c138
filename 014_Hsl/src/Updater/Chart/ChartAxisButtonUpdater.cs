/*
 * Makes a button's visibility follow that of its first child, replacing the enabled-based rule of
 * ChartVisibleUpdater. Non-button widgets and buttons without children are left as they are.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hsl.Updater.Chart
{
    class ChartAxisButtonUpdater : ChartVisibleUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            Talretec.Controls.Widgets.Button btn = widget as Talretec.Controls.Widgets.Button;
            if (btn == null) return;

            if (btn.Children.Count == 0)
                return;

            // Any child state other than Visible hides the button.
            if (btn.Children[0].Visibility == AttrType.Visibility.Visible)
                widget.Visibility = AttrType.Visibility.Visible;
            else
                widget.Visibility = AttrType.Visibility.Hidden;
        }
    }
}
