/*
 * Shows the color-button panel only when the current transition's attribute type is 10. This is
 * the same condition under which the option button shows its color image.
 */
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;

using Linear = Talretec.Controls.Panels.Linear;
using HslApp = Hsl.HslApp;
namespace Hsl.Updater.Transition
{
    /// <summary>
    /// Transition option button color(隐藏)
    /// </summary>
    class TransitionOptionColorButtonLinearUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
            {
                return;
            }

            Linear linear = widget as Linear;
            if (null == linear)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return;
            }
            // The panel is collapsed first, so an update with any attribute type other than 10
            // leaves it hidden.
            linear.Visibility = AttrType.Visibility.Collapsed;
            // transition id
            int transitionID = frame.GetTransitionID();
            int transitionAttType = frame.GetAttributeType(transitionID);

            bool visible = false;

            if (transitionAttType == 10)
            {
                visible = true;
            }
            if (visible)
            {
                linear.Visibility = AttrType.Visibility.Visible;
            }
        }
    }
}
