/*
 * Routes an integral preset selection to the frame under W_EQUATION_INTEGRAL_UI and, on success,
 * queues a high-priority main equation update.
 */
using Talretec.Controls;

namespace MathEditor.Actor.EquationPreset
{
    class EquationIntegralUIActor : MathEditorSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = OnRunGroupItem(args, (int)UpdateCode.W_EQUATION_INTEGRAL_UI);

            if (result)
            {
                MathEditorApp.UpdaterManager.Update(
                  (int)MathEditorApp.UpdaterID.aIDU_EQUATION_MAIN,
                  Talretec.Controls.Views.FrameWindow.UpdatePriority.High);
            }

            return result;
        }

        /// <summary>
        /// IDC_Integral, IDC_ContourIntegral and IDC_Differential map to groups 0, 1 and 2; any
        /// other id gives -1, and OnRunGroupItem returns false without executing anything.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_Integral")
            {
                return 0;
            }

            if (id == "IDC_ContourIntegral")
            {
                return 1;
            }

            if (id == "IDC_Differential")
            {
                return 2;
            }
            return -1;
        }
    }
}
