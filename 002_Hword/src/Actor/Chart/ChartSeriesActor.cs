/*
 * Two series formatting checkboxes, invert-if-negative and vary-colors-by-point. Each is sent to
 * the active chart as one flag in a 40969 chart format set, 40965 and 40966 respectively, wrapped
 * in the actor's SetId set. The flag is 1 only when IsChecked is true. A non-checkable sender
 * returns false before any set is built.
 */
using Talretec.Controls;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    /// <summary>
    ///  当系列中出现负值时,反转填充颜色
    /// </summary>
    internal class ChartSeriesInvertIfNegativeActor : HwordFrameActor
    {
        /// <summary>
        /// The action runs with ActionId and its result is returned. Both sets are disposed after
        /// execution whatever the result.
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

            ITalretecCheckable iTalretecEditable = args.Sender as ITalretecCheckable;
            if (iTalretecEditable == null)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet chartFormatSet = new TalretecParameterSet(40969);
            // A null IsChecked, as from a three-state box, is treated as unchecked.
            chartFormatSet.SetUInt(40965, 6, iTalretecEditable.IsChecked == true ? 1 : 0);
            set.SetItemSet(40969, chartFormatSet);
            bool bRet = activeFrame.ExecuteSetAction(this.ActionId, set);

            chartFormatSet.Dispose();
            chartFormatSet = null;

            set.Dispose();
            set = null;

            return bRet;
        }
    }

    /// <summary>
    /// 为每个数据标记使用不同颜色
    /// </summary>
    internal class ChartSeriesVaryColorsByPointsActor : HwordFrameActor
    {
        /// <summary>
        /// Follows the same steps as the invert actor; only the flag ID differs, 40966 here.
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

            ITalretecCheckable iTalretecEditable = args.Sender as ITalretecCheckable;
            if (iTalretecEditable == null)
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet chartFormatSet = new TalretecParameterSet(40969);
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
