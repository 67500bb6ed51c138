/*
 * Forwards the spin combo's current size to the app proxy's OnSelFontSizeCombo, then returns focus
 * to the main view.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Actor
{
    class FontSizeComboActor : MathEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            SpinCombo fontSizeCombo = args.Sender as SpinCombo;
            if (fontSizeCombo == null)
            {
                return false;
            }

            double cur = fontSizeCombo.Cur;
            // Enter, KillFocus and every other command type all forward the same Cur value.
            if (args.CommandType == CommandType.Enter)
            {
                MathEditorApp.Instance.AppProxy.OnSelFontSizeCombo(cur);
            }
            else if (args.CommandType == CommandType.KillFocus)
            {
                MathEditorApp.Instance.AppProxy.OnSelFontSizeCombo(cur);
            }
            else
            {
                MathEditorApp.Instance.AppProxy.OnSelFontSizeCombo(cur);                
            }            

            // Focus moves back to the main view after any command type, and the actor always
            // reports success.
            MathEditorApp.Instance.AppProxy.SetFocusMainView();

            return true;
        }
    }
}
