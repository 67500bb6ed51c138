/*
 * Parses a distance typed in a text editor, clamps it to 0 through 1000 and truncates it to an
 * integer. It is sent under key 0xA006 of a set with id 0xA007, inside a fixed-id 0x803F set, to
 * the active frame.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class DistanceFromAxisActor : HwordFrameActor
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

            double dLabelin = 0;
            ITalretecTextEditable labelinEditor = args.Sender as ITalretecTextEditable;
            if (labelinEditor != null)
            {
                // Empty or unparsable text returns true without calling ExecuteSetAction. A sender
                // that is not a text editor skips parsing and sends 0.
                if (string.IsNullOrEmpty(labelinEditor.Text))
                {
                    return true;
                }

                if (!double.TryParse(labelinEditor.Text, out dLabelin))
                {
                    return true;
                }
            }

            if (dLabelin < 0)
            {
                dLabelin = 0;
            }

            if (dLabelin > 1000)
            {
                dLabelin = 1000;
            }

            TalretecParameterSet parentSet = new TalretecParameterSet(0x803F);
            TalretecParameterSet chartSet = new TalretecParameterSet(0xA007);
            // Clamping happens before truncation: 1500 becomes 1000, -4 becomes 0, and 12.7 is
            // sent as 12.
            chartSet.SetUInt(0xA006, 9, (int)dLabelin);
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
