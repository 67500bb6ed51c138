/*
 * Routes a symbol selection to the frame under W_EQUATION_SYMBOL_UI and, on success, queues a
 * high-priority main equation update.
 */
using Talretec.Controls;

namespace MathEditor.Actor.EquationPreset
{
    class EquationSymbolUIActor : MathEditorSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = OnRunGroupItem(args, (int)UpdateCode.W_EQUATION_SYMBOL_UI);

            if (result)
            {
                MathEditorApp.UpdaterManager.Update(
                  (int)MathEditorApp.UpdaterID.aIDU_EQUATION_MAIN,
                  Talretec.Controls.Views.FrameWindow.UpdatePriority.High);
            }

            return result;
        }

        /// <summary>
        /// Group indexes follow the order of the checks: IDC_BasicMath is 0 through IDC_Geometry at
        /// 7, with IDC_Operator at 3 and IDC_Script at 6. An unknown id returns -1, so
        /// OnRunGroupItem stops before the frame call.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == "IDC_BasicMath")
            {
                return 0;
            }
            if (id == "IDC_GreekLetters")
            {
                return 1;
            }
            if (id == "IDC_LetterLikeSymbols")
            {
                return 2;
            }
            if (id == "IDC_Operator")
            {
                return 3;
            }
            if (id == "IDC_Arrows")
            {
                return 4;
            }
            if (id == "IDC_NagatedRelations")
            {
                return 5;
            }
            if (id == "IDC_Script")
            {
                return 6;
            }
            if (id == "IDC_Geometry")
            {
                return 7;
            }
            return -1;
        }
    }
}
