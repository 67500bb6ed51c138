/*
 * Sends the command's ActionId to the app proxy and, only if that succeeds, exits the frame.
 */
using Talretec.Controls;

namespace MathEditor.Actor
{
    class InsertOkActor : MathEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = MathEditorApp.Instance.AppProxy.SendCommandMessage(ActionId);

            if (result)
            {
                MathEditorApp.Instance.Frame.ExitFrame();
            }

            return result;
        }
    }
}
