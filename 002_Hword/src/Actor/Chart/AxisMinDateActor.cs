/*
 * Two actors that write the minimum of a date axis to the active frame. AxisMinDateAutoActor
 * stores an inverted check box flag in a 40961 set nested under a 40968 set. AxisMinDateActor
 * places the typed text directly on the 40968 set as a string. Each actor wraps its data in an
 * outer set keyed by SetId and sends it with ActionId through ExecuteSetAction. It then disposes
 * what it created and returns the frame's result.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;


namespace Hword.Actor.Chart
{
    /// <summary>
    /// 最小值（自动）    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateMinMax::ItemName::MinAuto
    /// </summary>
    internal class AxisMinDateAutoActor : HwordFrameActor
    {
        /// <summary>
        /// 执行 Actor 的回调函数
        /// </summary>
        /// <param name="args">调用参数</param>
        /// <returns>执行 Actor 的回调函数</returns>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // A null argument, no active frame, or a sender that is not checkable returns false
            // before any set is built.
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
            //设置最小值（自动）
            TalretecParameterSet talretecParameterSetMinAuto = new TalretecParameterSet(40961);

            // Checked writes 0 and unchecked writes 1. The key is 40961, inside a set that is
            // itself stored under 40961, whereas the maximum flag in AxisMaxDateAutoActor uses
            // 40963.
            talretecParameterSetMinAuto.SetUInt(
                        40961,
                        9,
                        checkable.IsChecked.Value ? 0 : 1);

            // The nesting is outer set, then key 40968, then key 40961.
            talretecParameterSetDateScaling.SetItemSet(40961, talretecParameterSetMinAuto);

            talretecParameterSet.SetItemSet(40968, talretecParameterSetDateScaling);
            // Disposal waits until ExecuteSetAction has returned and runs innermost first.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetMinAuto.Dispose();
            talretecParameterSetMinAuto = null;
            talretecParameterSetDateScaling.Dispose();
            talretecParameterSetDateScaling = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }

    /// <summary>
    /// 最小值    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateMinMax::ItemName::MinDateValue
    /// </summary>
    internal class AxisMinDateActor : HwordFrameActor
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
            // Only a text-editable sender is accepted. Its text is sent unparsed, and an empty
            // string is sent too.
            if (textable == null)
            {
                return false;
            }


            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);

            //坐标轴日期Element的设置
            TalretecParameterSet talretecParameterSetDateScaling = new TalretecParameterSet(40968);

            // The string is stored under key 40970, next to the maximum's 40971 on the same 40968
            // set.
            talretecParameterSetDateScaling.SetString(
                        /*设置最小值*/40970,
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
