/*
 * Two actors for the logarithmic scale of a value axis. Both write a double under key 40973 of a
 * 40961 set, which is nested in a 40966 set under key 40966 of an outer set keyed by SetId.
 * ShowLogBaseActor turns a check box into a base of 10 or 0, and LogBaseValueActor parses a typed
 * base and caps it at 1000. Because both use the same key, they write the same entry. The sets are
 * attached from the inside out, sent with ActionId through ExecuteSetAction, and disposed
 * innermost first.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;



namespace Hword.Actor.Chart
{
    /// <summary>
    /// 对数刻度    Talretec::Doc::Nids::Style::Chart::Axis::Element::Units::ItemName::ShowLogBase
    /// </summary>
    internal class ShowLogBaseActor : HwordFrameActor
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
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);
            //坐标轴Unit设置
            TalretecParameterSet talretecParameterSetAxisUnit = new TalretecParameterSet(40961);
            //坐标轴Element的设置
            TalretecParameterSet talretecParameterSetAxis = new TalretecParameterSet(40966);

            // A sender that is not checkable skips the write, but the action still runs with an
            // empty 40961 set.
            Talretec.Foundation.Interface.ITalretecCheckable checkable = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
            if (checkable != null)
            {
                // Checked writes 10 and unchecked writes 0, both as doubles under key 40973.
                if (checkable.IsChecked.Value)
                {
                    talretecParameterSetAxisUnit.SetDouble(40973,
                        11, 10);
                }
                else
                {
                    talretecParameterSetAxisUnit.SetDouble(40973,
                        11, 0);
                }

            }
            // The nesting is outer set, then key 40966, then key 40961.
            talretecParameterSetAxis.SetItemSet(40961, talretecParameterSetAxisUnit);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetAxis);

            // The frame's result is kept while all three sets are disposed.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxisUnit.Dispose();
            talretecParameterSetAxisUnit = null;
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }

    /// <summary>
    /// 对数刻度的底数    Talretec::Doc::Nids::Style::Chart::Axis::Element::Units::ItemName::LogBaseValue
    /// </summary>
    internal class LogBaseValueActor : HwordFrameActor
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
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);
            //坐标轴Unit设置
            TalretecParameterSet talretecParameterSetAxisUnit = new TalretecParameterSet(40961);
            //坐标轴Element的设置
            TalretecParameterSet talretecParameterSetAxis = new TalretecParameterSet(40966);

            // A sender that is not text-editable writes nothing, and the empty 40961 set is still
            // sent.
            Talretec.Foundation.Interface.ITalretecTextEditable textable = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
            if (textable != null)
            {
                // All three sets already exist here. For that reason each early exit disposes them
                // in the same order as the normal path before returning true.
                if (string.IsNullOrEmpty(textable.Text))
                {
                    talretecParameterSetAxisUnit.Dispose();
                    talretecParameterSetAxisUnit = null;
                    talretecParameterSetAxis.Dispose();
                    talretecParameterSetAxis = null;
                    talretecParameterSet.Dispose();
                    talretecParameterSet = null;
                    return true;
                }
                double tempValue = double.NaN;
                // Text that TryParse rejects, such as "e", returns true and sends nothing.
                if (!double.TryParse(textable.Text, out tempValue))
                {
                    talretecParameterSetAxisUnit.Dispose();
                    talretecParameterSetAxisUnit = null;
                    talretecParameterSetAxis.Dispose();
                    talretecParameterSetAxis = null;
                    talretecParameterSet.Dispose();
                    talretecParameterSet = null;
                    return true;
                }
                // Values above 1000 become 1000, so typing 2000 sends 1000 and 1000 stays 1000.
                // There is no lower bound, so 1, 0 or negative numbers are sent as typed.
                int max = 1000;
                if (tempValue > max)
                {
                    tempValue = max;
                }
                // The typed base goes under key 40973, the same entry the check box actor sets to
                // 10 or 0.
                talretecParameterSetAxisUnit.SetDouble(
                        /*对数刻度的底数 */40973,
                        11,
                        tempValue);
            }
            talretecParameterSetAxis.SetItemSet(40961, talretecParameterSetAxisUnit);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetAxis);

            // The frame's result is returned after the sets are disposed, innermost first.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxisUnit.Dispose();
            talretecParameterSetAxisUnit = null;
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }
}
