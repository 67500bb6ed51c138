/*
 * Applies a reverse-order check box to one of three axes, chosen by the check box id. The checked
 * state becomes a flag under key 0xA005 of drawingSet (0xA001). drawingSet is nested in valueSet,
 * top3Set or dateSet depending on the id, then in a set with SetId. The whole set goes to
 * ExecuteSetAction on the active frame.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class InverseOrderActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            // The sender must be the concrete Check type, because its Id picks the axis; any other
            // sender returns false.
            Check check = args.Sender as Check;
            if (check == null)
            {
                return false;
            }

            // The flag is the reverse of the check state: checked sends 0 and unchecked sends 1.
            // IsChecked must hold a value for .Value to be read.
            int bInverse = 1;
            if (check.IsChecked.Value)
            {
                bInverse = 0;
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);
            // An id other than the three known ones still reaches ExecuteSetAction, with a
            // chartSet that holds no child set.
            if (check.Id == "IDC_ValueInverse")
            {
                TalretecParameterSet valueSet = new TalretecParameterSet(0xA006);
                TalretecParameterSet drawingSet = new TalretecParameterSet(0xA001);
                drawingSet.SetUInt(0xA005, 9, bInverse);
                valueSet.SetItemSet(0xA001, drawingSet);
                chartSet.SetItemSet(0xA006, valueSet);
                drawingSet.Dispose();
                drawingSet = null;
                valueSet.Dispose();
                valueSet = null;
            }
            else if (check.Id == "IDC_CategoryInverse")
            {
                TalretecParameterSet top3Set = new TalretecParameterSet(0xA007);
                TalretecParameterSet drawingSet = new TalretecParameterSet(0xA001);
                drawingSet.SetUInt(0xA005, 9, bInverse);
                top3Set.SetItemSet(0xA001, drawingSet);
                chartSet.SetItemSet(0xA007, top3Set);
                drawingSet.Dispose();
                drawingSet = null;
                top3Set.Dispose();
                top3Set = null;
            }
            else if (check.Id == "IDC_DateInverse")
            {
                TalretecParameterSet dateSet = new TalretecParameterSet(0xA008);
                TalretecParameterSet drawingSet = new TalretecParameterSet(0xA001);
                drawingSet.SetUInt(0xA005, 9, bInverse);
                dateSet.SetItemSet(0xA001, drawingSet);
                chartSet.SetItemSet(0xA008, dateSet);
                drawingSet.Dispose();
                drawingSet = null;
                dateSet.Dispose();
                dateSet = null;
            }
            
            bool bRet = frame.ExecuteSetAction(ActionId, chartSet);

            chartSet.Dispose();
            chartSet = null;
            return bRet;
        }
    }
}
