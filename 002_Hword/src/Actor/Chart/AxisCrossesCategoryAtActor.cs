/*
 * Reads a number typed into a text editor and keeps it at 1.0 or above. It is sent as a double
 * under key 0xA00A of drawingSet, nested in top3Set and then in a set with SetId, through
 * ExecuteSetAction on the active frame.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class AxisCrossesCategoryAtActor : HwordFrameActor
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

            // 1.0 is the value sent when the sender is not a text editor, because the parse block
            // is then skipped.
            double value = 1.0;
            ITalretecTextEditable editor = args.Sender as ITalretecTextEditable;
            if (editor != null)
            {
                // Empty text, or text that double.TryParse cannot read with the current culture,
                // returns true without calling ExecuteSetAction.
                if (string.IsNullOrEmpty(editor.Text))
                {
                    return true;
                }

                if (!double.TryParse(editor.Text, out value))
                {
                    return true;
                }
            }

            // Values below 1.0 are raised to it: 0.5 or -3 is sent as 1.0, while 2.5 is sent
            // unchanged.
            if (value < 1.0)
            {
                value = 1.0;
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);
            TalretecParameterSet top3Set = new TalretecParameterSet(0xA007);
            TalretecParameterSet drawingSet = new TalretecParameterSet(0xA001);
            drawingSet.SetDouble(0xA00A, 11, value);
            top3Set.SetItemSet(0xA001, drawingSet);
            chartSet.SetItemSet(0xA007, top3Set);

            bool bRet = frame.ExecuteSetAction(ActionId, chartSet);

            drawingSet.Dispose();
            drawingSet = null;
            top3Set.Dispose();
            top3Set = null;
            chartSet.Dispose();
            chartSet = null;
            return bRet;
        }
    }
}
