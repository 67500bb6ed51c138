/*
 * Validates a font-name combo selection. OnRun returns true only when the sender is a
 * FontNameCombo with a selected FontData and a non-null BindTag; no font is passed to the app
 * proxy here.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Widgets;
using Talretec.Office.Controls.Manager;

namespace MathEditor.Actor
{
    class FontNameComboActor : MathEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            FontNameCombo fontNameCombo = args.Sender as FontNameCombo;
            if(fontNameCombo == null) {
                return false;
            }

            if(fontNameCombo.SelectedItem == null) 
            {
                return false;
            }

            FontData font = fontNameCombo.SelectedItem;
            if(font == null || fontNameCombo.BindTag == null) {
                return false;
            }            

            return true;
        }
    }
}
