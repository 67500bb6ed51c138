/*
 * Passes the text of a text editor to the active frame as a string under key 0xA00C of dateSet,
 * nested in a set with SetId. It returns what ExecuteSetAction reports.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class AxisCrossesDateAtActor : HwordFrameActor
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

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);
            TalretecParameterSet dateSet = new TalretecParameterSet(0xA008);
            // The text is neither parsed nor checked, so an empty box, or a sender that is not a
            // text editor, still sends an empty string.
            string value = "";
            ITalretecTextEditable dateEditor = args.Sender as ITalretecTextEditable;
            if (dateEditor != null)
            {
                value = dateEditor.Text;
            }

            dateSet.SetString(0xA00C, value);
            chartSet.SetItemSet(0xA008, dateSet);

            bool bRet = frame.ExecuteSetAction(ActionId, chartSet);

            dateSet.Dispose();
            dateSet = null;
            chartSet.Dispose();
            chartSet = null;
            return bRet;
        }
    }
}
