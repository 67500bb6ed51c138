/*
 * Sends the sender's selected item to the frame as a W_EQUATION_DEFAULT_UI group item, then queues
 * a high-priority main equation update; the base OnGetGroupIndex puts every sender in group 0.
 */
using Talretec.Controls;

namespace MathEditor.Actor.EquationPreset
{
    class EquationDefaultUIActor : MathEditorSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = OnRunGroupItem(args, (int)UpdateCode.W_EQUATION_DEFAULT_UI);

            if(result)
            {
                MathEditorApp.UpdaterManager.Update(
                  (int)MathEditorApp.UpdaterID.aIDU_EQUATION_MAIN,
                  Talretec.Controls.Views.FrameWindow.UpdatePriority.High);
            }

            return result;
        }
    }
}
