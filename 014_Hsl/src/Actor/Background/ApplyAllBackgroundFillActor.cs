/*
 * Sends the background-property action with a flag that says whether the background fill applies
 * to all pages. It reads the current fill-type set from the frame's UI helper and marks it. It
 * then nests that set under key 28672 of a new 12367 set and executes it on the current frame.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Background
{
    // 모든 페이지 적용 여부 액터 입니다.
    class ApplyAllBackgroundFillActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            HslUIHelper CHncslUIHelper = frame.GetUIHelper();
            if (CHncslUIHelper == null)
                return false;

            TalretecParameterSet param = new TalretecParameterSet(12367);
            if (param == null)
                return false;

            TalretecParameterSet dsParamType = CHncslUIHelper.GetParameterSet(ParameterType.HSL_DS_FILL_TYPE, -1, -1);
            if (dsParamType == null)
                return false;

            // PRELOAD
            dsParamType.SetUInt(40985, 6, 1);

            // A checked state for action 34074 is written as 1 and an unchecked one as 0, as a
            // UInt under key 40968 of the fill-type set.
            bool applyAllPages = CHncslUIHelper.IsCheckedAction(34074);
            dsParamType.SetUInt(40968, 6, (uint)(applyAllPages ? 1 : 0));
            param.SetItemSet(28672, dsParamType);

            // EXEC ACTION
            var ret = frame.ExecuteSetAction(HslAID.HSLAID_BACKGROUND_PROPERTY, param);
            param.Dispose();

            return ret;
        }
    }
}
