/*
 * Base for chart widgets whose visibility mirrors their enabled state: an enabled widget is shown,
 * a disabled one is hidden, and a null widget is ignored. Many subclasses add nothing; others
 * override OnVisible with their own rule.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hsl.Updater.Chart
{
    class ChartVisibleUpdater : HslCheckableUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (widget == null) return;
            // Enabled state is read first, so this rule depends on it being set before visibility
            // is decided.
            if (widget.IsEnabled)
                widget.Visibility = AttrType.Visibility.Visible;
            else
                widget.Visibility = AttrType.Visibility.Hidden;
        }
    }
}
