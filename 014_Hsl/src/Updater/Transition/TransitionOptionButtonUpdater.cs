/*
 * Drives the transition option button. OnIsEnabled allows the button only when the base check
 * passes, a current frame exists, and the frame reports action 34385 as enabled. OnUpdate shows a
 * fixed image while the button is disabled. Otherwise it chooses a color image for attribute type
 * 10, a rotation image for IDs 22, 23 and 4140, or a direction image from
 * TransitionOptionListUpdater for the attribute whose direction matches the frame's current
 * direction. The button's image is replaced only when the new one differs, and the old image is
 * disposed first.
 */
using Talretec.Controls.Widgets;
using Button = Talretec.Controls.Widgets.Button;

using Talretec.Foundation.Interface;

using HslApp = Hsl.HslApp;
using Image = Talretec.Controls.Image;
namespace Hsl.Updater.Transition
{
    /// <summary>
    /// Transition option button updater
    /// </summary>
    class TransitionOptionButtonUpdater : HslUpdater
    {
        protected override bool IsDisableUpdate()
        {
            return true;
        }

        protected override bool OnIsEnabled()
        {
            // The base check runs first, so a button disabled there is never enabled by the frame
            // check.
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            return frame.IsEnabledAction(34385, true);
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
            {
                return;
            }

            Button button = widget as Button;
            if (null == button)
            {
                return;
            }

            Image image = null;
            // A disabled button always gets the fixed option image, whatever the frame's
            // transition is, and the update stops there.
            if (!button.IsEnabled)
            {
                image = HslApp.ImageManager.GetImage("lg_transitionoption.png");
                if (button.Image != image)
                {
                    // The previous image is disposed before the new one is assigned. A null
                    // previous image is simply replaced.
                    if (button.Image != null)
                    {
                        button.Image.Dispose();
                    }
                    button.Image = image;
                }

                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (null == frame)
            {
                return;
            }

            int transitionID = frame.GetTransitionID();
            int transitionDirection = frame.GetTransitionDirection();
            // The attribute count bounds the direction search in the default branch below.
            int transitionAttributeCount = frame.GetAttributeCount(transitionID);
            // Attribute type 10 takes priority over the ID-based choice, so a rotation ID with
            // type 10 still gets the color image.
            if (frame.GetAttributeType(transitionID) == 10)
            {
                image = HslApp.ImageManager.GetImage("transition_setting_color.png");
            }
            else
            {
                switch (transitionID)
                {
                    case 22:
                        image = HslApp.ImageManager.GetImage("transition_setting_rotation_clockwise.png");
                        break;
                    case 23:
                        image = HslApp.ImageManager.GetImage("transition_setting_rotation_v.png");
                        break;
                    case 4140:
                        image = HslApp.ImageManager.GetImage("transition_setting_rotation_counterclockwise.png");
                        break;
                    default:
                        // For each attribute index i, the attribute ID is converted to a direction
                        // and back to an attribute. The first index whose direction equals the
                        // frame's current direction supplies the image. If no index matches, or
                        // the count is zero, image stays null.
                        for (int i = 0; i < transitionAttributeCount; i++)
                        {
                            int transitionAttributeID = frame.GetAttributeID(transitionID, i);
                            int dir = frame.ConvertAttToDir(transitionID, transitionAttributeID);
                            int attribute = frame.ConvertDirToAtt(transitionID, dir);
                            if (transitionDirection == dir)
                            {
                                image = TransitionOptionListUpdater.GetDirectionImage(transitionID, attribute);
                                // This break only leaves the for loop. The break after it then
                                // leaves the switch.
                                break;
                            }
                        }
                        break;
                }
            }

            // When no image was found, the button keeps whatever image it already has.
            if (null == image)
            {
                return;
            }

            if (button.Image != image)
            {
                if (button.Image != null)
                {
                    button.Image.Dispose();
                }
                button.Image = image;
            }
        }
    }
}
