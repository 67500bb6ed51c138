/*
 * Enables the button only when the base check passes, a current frame exists and that frame
 * enables ACTION_INSERT_NOTE_DIRECTION. GetDRMCommandName returns "NoteDirectionButton".
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;

namespace Hsl.Updater.Master
{
    class NoteDirectionButtonUpdater : HslUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction((int)HslAppModule.ActionID.ACTION_INSERT_NOTE_DIRECTION, true);
        }

        protected override string GetDRMCommandName()
        {
            return "NoteDirectionButton"; ;
        }
    }
}
