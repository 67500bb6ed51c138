/*
 * Sends a check box state to the active frame as 1 or 0 under key 0xA010 of a set with id 0xA009.
 * That set is wrapped in a set with the fixed id 0x803F rather than SetId.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class CategoryLabelActor : HwordFrameActor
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

            ITalretecCheckable check = args.Sender as ITalretecCheckable;
            if (check == null)
            {
                return false;
            }

            TalretecParameterSet parentSet = new TalretecParameterSet(0x803F);
            TalretecParameterSet chartSet = new TalretecParameterSet(0xA009);
            // IsChecked is nullable and reading .Value needs it to hold a value; checked sends 1
            // and unchecked sends 0.
            chartSet.SetUInt(0xA010, 9, check.IsChecked.Value ? 1 : 0);
            parentSet.SetItemSet(0xA009, chartSet);

            bool bRet = frame.ExecuteSetAction(ActionId, parentSet);

            chartSet.Dispose();
            chartSet = null;
            parentSet.Dispose();
            parentSet = null;
            return bRet;
        }
    }
}
