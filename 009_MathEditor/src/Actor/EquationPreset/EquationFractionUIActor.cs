/*
 * Routes a fraction preset selection to the frame under W_EQUATION_FRACTION_UI and, on success,
 * queues a high-priority main equation update.
 */
using Talretec.Controls;

namespace MathEditor.Actor.EquationPreset
{
    class EquationFractionUIActor : MathEditorSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = OnRunGroupItem(args, (int)UpdateCode.W_EQUATION_FRACTION_UI);

            if (result)
            {
                MathEditorApp.UpdaterManager.Update(
                  (int)MathEditorApp.UpdaterID.aIDU_EQUATION_MAIN,
                  Talretec.Controls.Views.FrameWindow.UpdatePriority.High);
            }

            return result;
        }

        /// <summary>
        /// IDC_Fraction is group 0 and IDC_CommonFraction is group 1; any other id gives -1, which
        /// makes OnRunGroupItem return false.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Fraction")
            {
                return 0;
            }
            if (id == "IDC_CommonFraction")
            {
                return 1;
            }
            return -1;
        }
    }
}
