/*
 * Two actors that set the minimum of a value axis in the active frame. AxisMinValueAutoActor
 * writes an inverted check box flag, and AxisMinValueActor writes a double parsed from typed text.
 * Both place their entry in a 40961 set nested under key 40966 of an outer set keyed by SetId. The
 * outer set is run with ActionId through ExecuteSetAction. Afterward every set is disposed and the
 * frame's result is returned.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;


namespace Hword.Actor.Chart
{
    /// <summary>
    /// 最小值（自动）    Talretec::Doc::Nids::Style::Chart::Axis::Element::MinMax::ItemName::MinAuto
    /// </summary>
    internal class AxisMinValueAutoActor : HwordFrameActor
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
            //设置最小值（自动）
            TalretecParameterSet talretecParameterSetMinAuto = new TalretecParameterSet(40961);

            // Checked writes 0 and unchecked writes 1 under key 40961 of the inner set. The
            // maximum counterpart uses key 40963.
            talretecParameterSetMinAuto.SetUInt(
                        40961,
                        9,
                        checkable.IsChecked.Value ? 0 : 1);

            // The nesting is outer set, then key 40966, then key 40961.
            talretecParameterSetScaling.SetItemSet(40961, talretecParameterSetMinAuto);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetScaling);
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetMinAuto.Dispose();
            talretecParameterSetMinAuto = null;
            talretecParameterSetScaling.Dispose();
            talretecParameterSetScaling = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }

    /// <summary>
    /// 最小值    Talretec::Doc::Nids::Style::Chart::Axis::Element::MinMax::ItemName::MinValue
    /// </summary>
    internal class AxisMinValueActor : HwordFrameActor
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

            // A sender of the wrong type returns false. Empty or unparsable text returns true and
            // sends nothing.
            Talretec.Foundation.Interface.ITalretecTextEditable textable = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
            if (textable == null)
            {
                return false;
            }
            // Empty text returns true before any set exists, so clearing the box leaves the
            // minimum as it was.
            if (string.IsNullOrEmpty(textable.Text))
            {
                return true;
            }

            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);

            //坐标轴Element的设置
            TalretecParameterSet talretecParameterSetScaling = new TalretecParameterSet(40966);
            //设置最小值
            TalretecParameterSet talretecParameterSetMinValue = new TalretecParameterSet(40961);

            // NaN is overwritten by TryParse in every case. Unparsable text such as "x1" returns
            // true with nothing sent.
            double value = double.NaN;
            if (!double.TryParse(textable.Text, out value))
            {
                return true;
            }
            // A parsed entry such as "-5" is written as -5 under key 40962. No bound is enforced,
            // and no check against the maximum at 40964 is made.
            talretecParameterSetMinValue.SetDouble(
                        40962,
                        11,
                        value);

            talretecParameterSetScaling.SetItemSet(40961, talretecParameterSetMinValue);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetScaling);
            // The frame's result is stored so all three sets can be disposed first, innermost to
            // outermost.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetMinValue.Dispose();
            talretecParameterSetMinValue = null;
            talretecParameterSetScaling.Dispose();
            talretecParameterSetScaling = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }
}
