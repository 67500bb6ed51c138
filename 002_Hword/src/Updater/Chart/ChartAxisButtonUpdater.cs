/*
 * Shows or hides a chart axis button so that it follows the visibility of its first child. Widgets
 * that are not buttons, and buttons with no children, are left unchanged.
 */
using System.Windows;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Chart
{
    class ChartAxisButtonUpdater : ChartVisibleUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            Button oButton = widget as Button;
            if (oButton == null)
                return;

            // Children[0] is read next, so an empty button must stop here.
            if (oButton.Children.Count == 0)
                return;

            //enable일경우 visible을 enable로 변경
            if (oButton.Children[0].Visibility == AttrType.Visibility.Visible)
            {
                widget.Visibility = AttrType.Visibility.Visible;
            }
            else {
                // Any child state other than Visible, collapsed included, hides the button.
                widget.Visibility = AttrType.Visibility.Hidden;
            }
        }
    }
}
