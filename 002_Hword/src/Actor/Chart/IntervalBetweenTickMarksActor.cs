/*
 * Parses a tick interval from a text editor, clamps it to 1 through 30000 and truncates it to an
 * integer. It is sent under key 0xA003 of a set with id 0xA007, wrapped in a fixed-id 0x803F set,
 * to the active frame.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class IntervalBetweenTickMarksActor : HwordFrameActor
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

            double ticks = 0;
            ITalretecTextEditable ticksEditor = args.Sender as ITalretecTextEditable;
            if (ticksEditor != null)
            {
                // Empty or unparsable text returns true with no call to ExecuteSetAction. A sender
                // that is not a text editor keeps 0, which the clamp then raises to 1.
                if (string.IsNullOrEmpty(ticksEditor.Text))
                {
                    return true;
                }

                if (!double.TryParse(ticksEditor.Text, out ticks))
                {
                    return true;
                }
            }

            // The clamps run before truncation: 0.5 becomes 1, 45000 becomes 30000, and 3.9 is
            // sent as 3.
            if (ticks < 1)
            {
                ticks = 1;
            }

            if (ticks > 30000)
            {
                ticks = 30000;
            }

            TalretecParameterSet parentSet = new TalretecParameterSet(0x803F);
            TalretecParameterSet chartSet = new TalretecParameterSet(0xA007);
            chartSet.SetUInt(0xA003, 9, (int)ticks);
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
