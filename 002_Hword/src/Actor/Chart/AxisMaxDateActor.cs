/*
 * Two actors that write the maximum of a date axis to the active frame. AxisMaxDateAutoActor turns
 * a check box state into a flag, which it places in a 40961 set nested under a 40968 set.
 * AxisMaxDateActor places the typed text directly on the 40968 set without parsing it. Each actor
 * wraps its data in an outer set keyed by SetId and runs it with ActionId through
 * ExecuteSetAction. It then disposes the sets and returns the frame's result.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;


namespace Hword.Actor.Chart
{
    /// <summary>
    /// 最大值（自动）    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateMinMax::ItemName::MaxAuto
    /// </summary>
    internal class AxisMaxDateAutoActor : HwordFrameActor
    {
        /// <summary>
        /// 执行 Actor 的回调函数
        /// </summary>
        /// <param name="args">调用参数</param>
        /// <returns>执行 Actor 的回调函数</returns>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // A null argument, no active frame, or a sender that is not checkable each returns
            // false before any set is built.
            if (args == null)
            {
                return false;
            }

            Hword.HwordFrame frame = Hword.HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            Talretec.Foundation.Interface.ITalretecCheckable checkable = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
            if (checkable == null)
            {
                return false;
            }


            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);

            //坐标轴日期Element的设置
            TalretecParameterSet talretecParameterSetDateScaling = new TalretecParameterSet(40968);
            //设置最大值（自动）
            TalretecParameterSet talretecParameterSetMaxAuto = new TalretecParameterSet(40961);

            // The flag is inverted: checked writes 0 and unchecked writes 1 under key 40963.
            talretecParameterSetMaxAuto.SetUInt(
                        40963,
                        9,
                        checkable.IsChecked.Value ? 0 : 1);

            // The nesting is outer set, then key 40968, then key 40961.
            talretecParameterSetDateScaling.SetItemSet(40961, talretecParameterSetMaxAuto);

            talretecParameterSet.SetItemSet(40968, talretecParameterSetDateScaling);
            // The sets are disposed only after ExecuteSetAction returns, innermost first, and then
            // the frame's result is passed back.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetMaxAuto.Dispose();
            talretecParameterSetMaxAuto = null;
            talretecParameterSetDateScaling.Dispose();
            talretecParameterSetDateScaling = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }

    /// <summary>
    /// 最大值    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateMinMax::ItemName::MaxDateValue
    /// </summary>
    internal class AxisMaxDateActor : HwordFrameActor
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

            Talretec.Foundation.Interface.ITalretecTextEditable textable = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
            // Only a text-editable sender is accepted. Its text is not checked for emptiness and
            // is not parsed.
            if (textable == null)
            {
                return false;
            }


            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);

            //坐标轴日期Element的设置
            TalretecParameterSet talretecParameterSetDateScaling = new TalretecParameterSet(40968);

            // The text goes straight onto the 40968 set under key 40971, with no 40961 level
            // between. An empty string is sent as it is.
            talretecParameterSetDateScaling.SetString(
                        /*设置最大值*/40971,
                        textable.Text);

            talretecParameterSet.SetItemSet(40968, talretecParameterSetDateScaling);
            // The frame's result is kept so both sets can be disposed before it is returned.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetDateScaling.Dispose();
            talretecParameterSetDateScaling = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }
}
