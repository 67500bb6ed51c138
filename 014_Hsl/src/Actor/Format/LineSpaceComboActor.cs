/*
 * Turns the spin combo's current value into a line spacing set and runs the actor's action with
 * it. Returns false when the sender is not a SpinCombo or no frame is current.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    class LineSpaceComboActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            SpinCombo combo = args.Sender as SpinCombo;
            if (combo == null)
            {
                return false;
            }

            Hsl.HslFrame hslFrame = Hsl.HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return false;
            }

            double value = Convert.ToDouble(combo.Cur);
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet itemSet = new TalretecParameterSet(645);
            itemSet.SetUInt(16384, 9, 0);
            // The value is scaled by 100 and offset by HTEXTEDIT_MINLINEGAP before becoming a
            // float; e.g. 1.5 gives 150 plus that gap.
            itemSet.SetFloat(16385, 10, (float)(value * 100d + HslDef.HTEXTEDIT_MINLINEGAP));
            set.SetItemSet(16389, itemSet);

            bool run = hslFrame.ExecuteSetAction(this.ActionId, set);
            set.Dispose();
            set = null;
            return run;
        }
    }
}
