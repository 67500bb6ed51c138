/*
 * Shows the direction option list panel. It is visible for attribute types other than 0 and 10,
 * except for IDs 22, 23 and 4140, which show the clock panel instead. IDs 12, 13, 15, 16, 20 and
 * 21 show it regardless of type. The panel is collapsed at the start of every update.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using Linear = Talretec.Controls.Panels.Linear;
using HslApp = Hsl.HslApp;
namespace Hsl.Updater.Transition
{
    /// <summary>
    /// Transition option list linear updater
    /// </summary>
    class TransitionOptionListLinearUpdater : HslUpdater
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
                    // Under this rule the list panel and the clock panel never both appear for the
                    // same attribute type, as long as that type is neither 0 nor 10.
                    if (transitionID != 22
                        && transitionID != 23
                        && transitionID != 4140)
                    {
                        visible = true;
                    }
                    break;
            }
            // These IDs override the switch even for types 0 and 10. For example, ID 12 with type
            // 10 shows both this panel and the color-button panel.
            if (transitionID == 12
                || transitionID == 13
                || transitionID == 15
                || transitionID == 16
                || transitionID == 20
                || transitionID == 21)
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
