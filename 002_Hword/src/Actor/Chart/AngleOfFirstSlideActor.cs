/*
 * Sends the number from a numeric editor to the active frame as a float. The value goes under key
 * 0xA004 of a set with id 0xA009, which is attached to a set carrying SetId and passed with
 * ActionId to ExecuteSetAction.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class AngleOfFirstSlideActor : HwordFrameActor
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

            // Commands for which IsPrevious is true return false before any set is built.
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            ITalretecNumberEditable angle = args.Sender as ITalretecNumberEditable;
            if (angle == null)
            {
                return false;
            }

            TalretecParameterSet parentSet = new TalretecParameterSet(SetId);
            TalretecParameterSet serSet = new TalretecParameterSet(0xA009);
            // The value is converted without scaling, so 30 in the editor is sent as 30.0f.
            serSet.SetFloat(0xA004, 10, Convert.ToSingle(angle.Value));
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
