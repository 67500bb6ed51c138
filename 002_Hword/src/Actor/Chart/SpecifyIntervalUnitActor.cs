/*
 * Parses an interval unit from a text editor, clamps it to 1 through 30000 and truncates it to an
 * integer. It is sent under key 0xA004 of a set with id 0xA007, inside a fixed-id 0x803F set, to
 * the active frame.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class SpecifyIntervalUnitActor : HwordFrameActor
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

            double dCell = 0;
            ITalretecTextEditable cellEditor = args.Sender as ITalretecTextEditable;
            if (cellEditor != null)
            {
                // Empty or unparsable text ends with true and sends nothing.
                if (string.IsNullOrEmpty(cellEditor.Text))
                {
                    return true;
                }

                if (!double.TryParse(cellEditor.Text, out dCell))
                {
                    return true;
                }
            }

            // A sender that is not a text editor keeps 0, which is raised to 1. 2.9 is truncated
            // to 2, and 40000 is capped at 30000.
            if (dCell < 1)
            {
                dCell = 1;
            }

            if (dCell > 30000)
            {
                dCell = 30000;
            }

            TalretecParameterSet parentSet = new TalretecParameterSet(0x803F);
            TalretecParameterSet chartSet = new TalretecParameterSet(0xA007);
            chartSet.SetUInt(0xA004, 9, (int)dCell);
            parentSet.SetItemSet(0xA007, chartSet);

            bool bRet = frame.ExecuteSetAction(ActionId, parentSet);

            chartSet.Dispose();
            chartSet = null;
            parentSet.Dispose();
            parentSet = null;
            return bRet;
        }
    }
}
