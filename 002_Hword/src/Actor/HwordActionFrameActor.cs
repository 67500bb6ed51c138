/*
 * Runs the actor's ActionId on the active frame with no parameter set, and returns false when the
 * run arguments or the active frame are null.
 */
using Talretec.Controls;
using HwordAppModule;

namespace Hword.Actor
{
    class HwordActionFrameActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            bool result = frame.ExecuteAction(ActionId);

            return result;
        }
    }
}
