/*
 * Applies the rounded corners checkbox to the active chart. It sends item 40966 of a 40969 chart
 * format set, nested in the actor's SetId set, through ExecuteSetAction, then disposes both sets.
 */
using Talretec.Controls;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    /// <summary>
    /// 圆角
    /// </summary>
    internal class ChartAreaRoundedCornersActor : HwordFrameActor
    {
        /// <summary>
        /// 控件消息处理
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            // A sender that is not checkable fails the run before any set is built.
            ITalretecCheckable iTalretecEditable = args.Sender as ITalretecCheckable;
            if (iTalretecEditable == null)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet chartFormatSet = new TalretecParameterSet(40969);
            // IsChecked is nullable, so only true sends 1; an unchecked or indeterminate box sends
            // 0.
            chartFormatSet.SetUInt(40966, 6, iTalretecEditable.IsChecked == true ? 1 : 0);
            set.SetItemSet(40969, chartFormatSet);
            bool bRet = activeFrame.ExecuteSetAction(this.ActionId, set);

            chartFormatSet.Dispose();
            chartFormatSet = null;
            set.Dispose();
            set = null;

            return bRet;
        }
    }
}
