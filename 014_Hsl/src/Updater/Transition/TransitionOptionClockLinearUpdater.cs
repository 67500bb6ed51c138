/*
 * Shows the clock option panel for rotation transitions. The panel is collapsed first on every
 * update and made visible only for IDs 22, 23 or 4140 with an attribute type other than 0 and 10,
 * or for ID 23 with type 0.
 */
using Talretec.Controls.Widgets;

using Talretec.Foundation.Interface;

using Linear = Talretec.Controls.Panels.Linear;
using HslApp = Hsl.HslApp;
namespace Hsl.Updater.Transition
{
    /// <summary>
    /// Transition option clock linear updater
    /// </summary>
    class TransitionOptionClockLinearUpdater : HslUpdater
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
            // Collapsing before the checks means every update recomputes visibility from scratch
            // instead of keeping the previous state.
            linear.Visibility = AttrType.Visibility.Collapsed;
            // transition id
            int transitionID = frame.GetTransitionID();
            int transitionAttType = frame.GetAttributeType(transitionID);

            bool visible = false;
            switch (transitionAttType)
            {
                case 0:
                    break;
                case 10:
                    break;
                default:
                    if (transitionID == 22
                        || transitionID == 23
                        || transitionID == 4140)
                    {
                        visible = true;
                    }
                    break;
            }
            // This extra rule makes ID 23 visible even with type 0. ID 23 with type 10 stays
            // hidden, as do IDs 22 and 4140 with type 0.
            if (transitionAttType == 0 && transitionID == 23)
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
