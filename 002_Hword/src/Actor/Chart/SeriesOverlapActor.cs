/*
 * Sends an overlap percentage from a numeric editor to the active frame as a fraction under key
 * 0xA001 of a set with id 0xA009, inside a set with SetId.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class SeriesOverlapActor : HwordFrameActor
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

            // Commands that IsPrevious reports return false before anything is read.
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            ITalretecNumberEditable overLap = args.Sender as ITalretecNumberEditable;
            if (overLap == null)
            {
                return false;
            }

            TalretecParameterSet parentSet = new TalretecParameterSet(SetId);
            TalretecParameterSet serSet = new TalretecParameterSet(0xA009);
            // The value is divided by 100 before it is narrowed to float, so 50 gives 0.5f and
            // -100 gives -1.0f.
            serSet.SetFloat(0xA001, 10, Convert.ToSingle(overLap.Value / 100.0));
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
