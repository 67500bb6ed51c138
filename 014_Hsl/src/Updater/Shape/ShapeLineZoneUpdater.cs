/*
 * Makes the widget visible only while the frame reports action 45451 as enabled, and collapses it
 * otherwise. Without a frame nothing changes.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Shape
{
    class ShapeLineZoneUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            if (frame.IsEnabledAction(45451, true))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
            }
        }
    }
}
