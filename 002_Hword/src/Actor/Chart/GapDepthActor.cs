/*
 * Sends a percentage from a numeric editor to the active frame as a fraction. The value is divided
 * by 100 and stored as a float under key 0xA001 of a set with id 0xA009, nested in a set with
 * SetId.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class GapDepthActor : HwordFrameActor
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

            // Commands that IsPrevious reports return false before the editor is read.
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            ITalretecNumberEditable gap_depth = args.Sender as ITalretecNumberEditable;
            if (gap_depth == null)
            {
                return false;
            }

            TalretecParameterSet parentSet = new TalretecParameterSet(SetId);
            TalretecParameterSet serSet = new TalretecParameterSet(0xA009);
            // The division is done in double before narrowing to float, so 150 becomes 1.5f.
            serSet.SetFloat(0xA001, 10, (float)(Convert.ToDouble(gap_depth.Value) / 100.0));
            parentSet.SetItemSet(0xA009, serSet);

            bool bRet = frame.ExecuteSetAction(ActionId, parentSet);

            serSet.Dispose();
            serSet = null;
            parentSet.Dispose();
            parentSet = null;
            return bRet;
        }
    }
}
