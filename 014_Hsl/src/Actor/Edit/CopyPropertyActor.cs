/*
 * Runs a frame action on the current frame, switching to a fixed action id when the command came
 * from a double-click.
 */
using Talretec.Controls;

namespace Hsl.Actor.Edit
{
    internal class CopyPropertyActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            // With no current frame nothing runs and the run reports false.
            if (frame == null)
            {
                return false;
            }
            if (args.CommandType == CommandType.Done_DoubleClick)
            {
                // Any other command type keeps whatever ActionId the actor already holds.
                ActionId = 32962;
            }
            return frame.ExecuteAction(ActionId);
        }
    }
}
