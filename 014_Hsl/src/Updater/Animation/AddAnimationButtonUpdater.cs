/*
 * Enables the add-animation button only when the base updater allows it and a current frame exists
 * that reports action 34376 as enabled, and registers it under the DRM command name
 * AddAnimationButton.
 */
using Hsl.Util;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hsl.Updater.Animation
{
    class AddAnimationButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame current = HslApp.Instance.Current;
            if (current == null)
            {
                return false;
            }

            return current.IsEnabledAction(34376, true);
        }

        protected override string GetDRMCommandName()
        {
            return "AddAnimationButton";
        }
    }
}
