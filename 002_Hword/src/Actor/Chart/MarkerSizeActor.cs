/*
 * Handles a numeric marker-size editor. OnRun reads the value and passes it to OnGetParameterSet,
 * which rounds it to a whole number and nests it under key 0xA002 of markerStyleSet, inside serSet
 * and a set with SetId. OnRun then sends that set to the active frame and disposes it.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class MarkerSizeActor : HwordNumberEditableActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            ITalretecNumberEditable markerSize = args.Sender as ITalretecNumberEditable;
            if (markerSize == null)
            {
                return false;
            }

            // The frame and the sender are checked before the IsPrevious test; each of the three
            // checks can return false before any set is built.
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }
            double value = markerSize.Value;
            TalretecParameterSet paraSet = OnGetParameterSet(value);
            bool bRet = true;
            // A null set falls back to ExecuteAction with no parameters; otherwise the set is
            // executed and then disposed here.
            if (paraSet == null)
            {
                bRet = frame.ExecuteAction(ActionId);
            }
            else
            {
                bRet = frame.ExecuteSetAction(ActionId, paraSet);
                paraSet.Dispose();
                paraSet = null;
            }
            return true;

        }
        protected override TalretecParameterSet OnGetParameterSet(double value)
        {
            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);

            TalretecParameterSet serSet = new TalretecParameterSet(0xA009);
            TalretecParameterSet markerStyleSet = new TalretecParameterSet(0xA017);
            // Convert.ToInt16 rounds to the nearest integer, with halves going to even, so 6.5
            // gives 6 and 7.5 gives 8. Values beyond the Int16 range throw OverflowException.
            int size = Convert.ToInt16(value);
            markerStyleSet.SetUInt(0xA002, 6, size);
            serSet.SetItemSet(0xA017, markerStyleSet);
            chartSet.SetItemSet(0xA009, serSet);

            markerStyleSet.Dispose();
            markerStyleSet = null;
            serSet.Dispose();
            serSet = null;
            return chartSet;
        }
    }
}
