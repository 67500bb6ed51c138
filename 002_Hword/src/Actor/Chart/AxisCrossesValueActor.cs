/*
 * Two actors that set where the other axis crosses a chart axis, each building a three-level
 * parameter set: an outer set keyed by SetId, a 40966 set inside it, and a 40961 set inside that.
 * AxisCrossesValueActor turns a list index into a crossing type and returns the finished set to
 * its caller. AxisCrossesValueAtActor parses a number the user typed and sends it to the active
 * frame through ExecuteSetAction. Both fill the innermost set first and then attach each set to
 * its parent, working from the inside out.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;



namespace Hword.Actor.Chart
{
    /// <summary>
    /// 坐标轴交叉(分类，值) Talretec::Doc::Nids::Style::Chart::Axis::Element::PositionsAndTicks::ItemName::AxisCrossesValue
    /// </summary>
    internal class AxisCrossesValueActor : HwordSelectEditableActor
    {
        /// <summary>
        /// 获取参数属性
        /// </summary>
        /// <param name="groupIndex">组索引</param>
        /// <param name="itemIndex">项索引</param>
        /// <returns>参数属性</returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // An item index of -1 returns null before any set is created, so nothing is left to
            // dispose.
            if (itemIndex == -1)
            {
                return null;
            }
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);
            //坐标轴Element的设置
            TalretecParameterSet talretecParameterSetAxis = new TalretecParameterSet(40966);
            //坐标轴坐标子元素
            TalretecParameterSet talretecParameterSetAxisPosition = new TalretecParameterSet(40961);

            int axisCrossType = 0;
            // Index 0 maps to crossing type 0, index 1 maps to 3, and every other index maps to 1.
            // For example, choosing index 2 writes 1 under key 40969.
            if (itemIndex == 0)
            {
                axisCrossType = 0;
            }
            else if (itemIndex == 1)
            {
                axisCrossType = 3;
            }
            else
            {
                axisCrossType = 1;
            }
            talretecParameterSetAxisPosition.SetUInt(
                        /*坐标轴交叉值种类*/40969,
                        9,
                        axisCrossType);

            // The nesting is outer set, then key 40966, then key 40961, which matches the nesting
            // that AxisCrossesValueAtActor sends.
            talretecParameterSetAxis.SetItemSet(40961,
                        talretecParameterSetAxisPosition);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetAxis);
            // Only the two nested sets are disposed here. The outer set is returned as it is and
            // is left for the caller to dispose.
            talretecParameterSetAxisPosition.Dispose();
            talretecParameterSetAxisPosition = null;
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            return talretecParameterSet;
        }
    }

    /// <summary>
    /// Sends a typed crossing value for the axis to the active frame, instead of returning a set
    /// the way the list-based actor does.
    /// </summary>
    internal class AxisCrossesValueAtActor : HwordFrameActor
    {
        /// <summary>
        /// 执行 Actor 的回调函数
        /// </summary>
        /// <param name="args">调用参数</param>
        /// <returns>执行 Actor 的回调函数</returns>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            Hword.HwordFrame frame = Hword.HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            // value starts at 0. If the sender is not text-editable, the action still runs and
            // writes 0 under key 40970.
            double value = 0;
            Talretec.Foundation.Interface.ITalretecTextEditable textable = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
            if (textable != null)
            {
                // Empty text, or text that double.TryParse rejects (such as "abc"), ends the run
                // with true and sends nothing. A failure result is kept for a missing argument or
                // a missing frame.
                if (string.IsNullOrEmpty(textable.Text))
                {
                    return true;
                }
                if (!double.TryParse(textable.Text, out value))
                {
                    return true;
                }
            }
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);
            //坐标轴Element的设置
            TalretecParameterSet talretecParameterSetAxis = new TalretecParameterSet(40966);
            //坐标轴坐标子元素
            TalretecParameterSet talretecParameterSetAxisPosition = new TalretecParameterSet(40961);

            talretecParameterSetAxisPosition.SetDouble(
                        /*刻度线是坐标轴上的刻度值为*/40970,
                        11,
                        value);

            talretecParameterSetAxis.SetItemSet(40961,
                        talretecParameterSetAxisPosition);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetAxis);
            // The frame's result is stored so that all three sets can be disposed before it is
            // returned.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxisPosition.Dispose();
            talretecParameterSetAxisPosition = null;
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }
}
