/*
 * Sends the selected text direction index to the active chart as item 2 of a 112 parameter set.
 */
using Talretec.Controls;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    internal class TextDirectionComboActor : HwordSelectEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            ITalretecSelectEditable iTalretecEditable = args.Sender as ITalretecSelectEditable;
            // SelectedIndex is sent unchanged, so reordering the combo's options changes the value
            // each option sends.
            int nSelect = iTalretecEditable.SelectedIndex;
            TalretecParameterSet set = new TalretecParameterSet(112);

            set.SetUInt(2, 6, nSelect);
            return activeFrame.ExecuteSetAction(this.ActionId, set);
        }
    }
}
