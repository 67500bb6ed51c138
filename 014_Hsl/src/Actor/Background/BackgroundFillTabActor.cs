/*
 * When the fill-type tab changes, applies the most recently used brush of the matching fill type
 * to the background. The tab index is mapped to a fill-type code, and the UI helper supplies the
 * recent brush for that code. The brush is nested under key 40962 of a 32804 set with key 40985
 * set to 0, then under key 28672 of a SetId set, and run as this actor's action.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

using Hsl.Define;
using HslAppModule;

namespace Hsl.Actor.Background
{
    // 채우기 유형 Tab 액터
    class BackgroundFillTabActor : HslFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            var tab = args.Sender as Tab;
            if (tab == null)
                return false;


            var frame = HslApp.Instance.Current;
            if (frame == null)
                return false;


            var SHncslUIHelper = frame.GetUIHelper();
            if (SHncslUIHelper == null)
                return false;


            // Index 0 maps to 1, index 1 to 2 and index 2 to 4. Any other index, such as 3, passes
            // through unchanged as the fill-type code.
            var fillType = tab.SelectedIndex; 
            if (fillType == 0) 
            {
                fillType = 1;
            }
            else if (fillType == 1)
            {
                fillType = 2;
            }
            else if (fillType == 2)
            {
                fillType = 4;
            }

            var recentParam = SHncslUIHelper.GetRecentBrush(
                fillType,
                false, 
                0);
            // Without a recent brush for the type, nothing is applied and the run reports failure.
            if (recentParam == null)
                return false;

            var TransferSetitemset = new TalretecParameterSet(32804);
            if (TransferSetitemset == null)
            {
                recentParam.Dispose();
                recentParam = null;
                return false;
            }
            TransferSetitemset.SetItemSet(40962, recentParam);
            TransferSetitemset.SetUInt(40985, 6, 0);

            var param = new TalretecParameterSet(this.SetId);
            if (param == null)
            {
                TransferSetitemset.Dispose();
                TransferSetitemset = null;
                return false;
            }

            param.SetItemSet(28672, TransferSetitemset);
            var success = frame.ExecuteSetAction(this.ActionId, param);
            param.Dispose();
            param = null;

            return success;
        }
    }
}
