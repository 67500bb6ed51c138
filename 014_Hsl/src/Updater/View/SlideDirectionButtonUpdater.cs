/*
 * Drives the slide-direction button: it is enabled only when the base allows it and the frame
 * enables the CmdFormatTurn action, and it supplies its own command name for the DRM check.
 */
using Hsl.Define;
using Hsl.Messenger;

namespace Hsl.Updater.View
{
    class SlideDirectionButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            // Base enablement is checked first, so this override can only narrow it.
            if(!base.OnIsEnabled())
                return false;

            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            // Asks about CmdFormatTurn, not a slide-direction action, with true as the second
            // argument.
            return (frame.IsEnabledAction(UserActionID.CmdFormatTurn, true));
        }

        protected override string GetDRMCommandName()
        {
            // Fixed name returned to the base class for its DRM command lookup.
            return "SlideDirectionButton";
        }
    }
}
