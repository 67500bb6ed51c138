/*
 * Sends the smoothed line checkbox to the active chart as item 40986 of a 40969 chart format set
 * inside the actor's SetId set. It returns the result of ExecuteSetAction and disposes both sets.
 */
using Talretec.Controls;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    internal class ChartLineSmoothedLineActor : HwordFrameActor
    {
        /// <summary>
        /// ⽤户处理控件消息
        /// </summary>
        /// <param name="args"> ⾃定义参数 </param>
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

            // A sender that is not checkable returns false and sends nothing.
            ITalretecCheckable iTalretecEditable = args.Sender as ITalretecCheckable;
            if (iTalretecEditable == null)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet chartFormatSet = new TalretecParameterSet(40969);
            // Only IsChecked == true gives 1; false or null gives 0.
            chartFormatSet.SetUInt(40986, 6, iTalretecEditable.IsChecked == true ? 1 : 0);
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
