/*
 * Shows the widget when the frame reports action 45443 as enabled and collapses it otherwise.
 * Without a current frame the visibility is left unchanged.
 */
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Shape
{
    class ShapeFillZoneUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            if(frame.IsEnabledAction(45443, true))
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
