/*
 * Enables the button only when the base check passes, a current frame exists and that frame
 * enables ACTION_INSERT_HANDOUT_SLIDE_COUNT. It reports "HandoutSlideCountButton" from
 * GetDRMCommandName.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;

namespace Hsl.Updater.Master
{
    class HandoutSlideCountButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction((int)HslAppModule.ActionID.ACTION_INSERT_HANDOUT_SLIDE_COUNT, true);
        }

        protected override string GetDRMCommandName()
        {
            return "HandoutSlideCountButton"; ;
        }
    }
}
