/*
 * Combo actors: Run passes the sender to OnRun only when it is a Combo, and returns OnRun's result
 * without any main view update. EqZoomComboActor forwards the selected index to the zoom ratio
 * handler.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace MathEditor.Actor
{
    abstract class MathEditorComboActor : IActor
    {
        public virtual bool Run(RunEventArgs args)
        {
            Combo combo = args.Sender as Combo;
            if (combo == null)
            {
                return false;
            }

            bool result = OnRun(combo);
            
            return result;
        }

        virtual protected bool OnRun(Combo combo)
        {
            return true;
        }        

        public void Dispose()
        {
        }
    }

    class EqZoomComboActor : MathEditorComboActor
    {
        protected override bool OnRun(Combo combo)
        {
            return MathEditorApp.Instance.AppProxy.OnSelZoomRatioCombo(combo.SelectedIndex);
        }
    }
}
