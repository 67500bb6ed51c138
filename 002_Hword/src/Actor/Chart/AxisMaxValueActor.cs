/*
 * Two actors that set the maximum of a value axis in the active frame. AxisMaxValueAutoActor turns
 * a check box into an inverted flag, and AxisMaxValueActor parses typed text into a double. Both
 * place their entry in a 40961 set nested under key 40966 of an outer set keyed by SetId. The
 * outer set is passed to ExecuteSetAction with ActionId. The sets are then disposed and the
 * frame's result is returned.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;


namespace Hword.Actor.Chart
{
    /// <summary>
    /// 最大值（自动）    Talretec::Doc::Nids::Style::Chart::Axis::Element::MinMax::ItemName::MaxAuto
    /// </summary>
    internal class AxisMaxValueAutoActor : HwordFrameActor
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

            // Any sender that is not checkable makes the run return false without building
            // anything.
            Talretec.Foundation.Interface.ITalretecCheckable checkable = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
            if (checkable == null)
            {
                return false;
            }


            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);

            //坐标轴Element的设置
            TalretecParameterSet talretecParameterSetScaling = new TalretecParameterSet(40966);
            //设置最大值（自动）
            TalretecParameterSet talretecParameterSetMaxAuto = new TalretecParameterSet(40961);

            // Checked writes 0 and unchecked writes 1 under key 40963 of the inner set.
            talretecParameterSetMaxAuto.SetUInt(
                        40963,
                        9,
                        checkable.IsChecked.Value ? 0 : 1);

            // The nesting is outer set, then key 40966, then key 40961. The min and max value
            // actors use the same path.
            talretecParameterSetScaling.SetItemSet(40961, talretecParameterSetMaxAuto);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetScaling);
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetMaxAuto.Dispose();
            talretecParameterSetMaxAuto = null;
            talretecParameterSetScaling.Dispose();
            talretecParameterSetScaling = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }

    /// <summary>
    /// 最大值    Talretec::Doc::Nids::Style::Chart::Axis::Element::MinMax::ItemName::MaxValue
    /// </summary>
    internal class AxisMaxValueActor : HwordFrameActor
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

            // A sender of the wrong type is a failure and returns false. Empty or unparsable text
            // is handled quietly and returns true.
            Talretec.Foundation.Interface.ITalretecTextEditable textable = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
            if (textable == null)
            {
                return false;
            }
            // Empty text returns true before any set is built, so clearing the box sends nothing
            // to the frame.
            if (string.IsNullOrEmpty(textable.Text))
            {
                return true;
            }

            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);

            //坐标轴Element的设置
            TalretecParameterSet talretecParameterSetScaling = new TalretecParameterSet(40966);
            //设置最大值
            TalretecParameterSet talretecParameterSetMaxValue = new TalretecParameterSet(40961);

            // NaN is only a starting value, because TryParse always assigns value. Text it cannot
            // parse, such as "12a", returns true and sends nothing.
            double value = double.NaN;
            if (!double.TryParse(textable.Text, out value))
            {
                return true;
            }
            // A parsed entry such as "120.5" is written as 120.5 under key 40964. No range check
            // is made, and no comparison with the minimum is made.
            talretecParameterSetMaxValue.SetDouble(
                        40964,
                        11,
                        value);

            talretecParameterSetScaling.SetItemSet(40961, talretecParameterSetMaxValue);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetScaling);
            // The frame's result is stored so all three sets can be disposed first, innermost to
            // outermost.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetMaxValue.Dispose();
            talretecParameterSetMaxValue = null;
            talretecParameterSetScaling.Dispose();
            talretecParameterSetScaling = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }
}
