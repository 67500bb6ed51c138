/*
 * Three actors for the major tick unit of a date axis. Each writes one entry directly on a 40968
 * set, which is nested under key 40968 of an outer set keyed by SetId, and sends the outer set to
 * the active frame with ExecuteSetAction. MajorDateUnitAutoActor writes an inverted check box
 * flag, MajorDateUnitActor writes a parsed and capped number, and MajorDateBaseUnitActor writes a
 * selected list index. When the sender has an unexpected type, the entry is skipped but the empty
 * 40968 set is still sent.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;


namespace Hword.Actor.Chart
{
    /// <summary>
    /// 主要刻度（单位）（自动）    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateUnits::ItemName::MajorDateUnitAuto
    /// </summary>
    internal class MajorDateUnitAutoActor : HwordFrameActor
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
            //坐标轴日期Element的设置
            TalretecParameterSet talretecParameterSetAxis = new TalretecParameterSet(40968);

            // A sender that is not checkable is not an error. No flag is written, but the action
            // still runs.
            Talretec.Foundation.Interface.ITalretecCheckable checkable = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
            if (checkable != null)
            {
                // Checked writes 0 and unchecked writes 1 under key 40962.
                talretecParameterSetAxis.SetUInt(
                        /*设置主要刻度（单位）（自动）*/40962,
                        9,
                        checkable.IsChecked.Value ? 0 : 1);
            }
            talretecParameterSet.SetItemSet(40968, talretecParameterSetAxis);

            // The frame's result is kept while both sets are disposed.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }

    /// <summary>
    /// 主要刻度（单位）    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateUnits::ItemName::MajorDateUnit
    /// </summary>
    internal class MajorDateUnitActor : HwordFrameActor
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
            //坐标轴日期Element的设置
            TalretecParameterSet talretecParameterSetAxis = new TalretecParameterSet(40968);

            // Both sets already exist at this point. For that reason each early exit below
            // disposes them itself before returning true.
            Talretec.Foundation.Interface.ITalretecTextEditable textable = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
            if (textable != null)
            {
                // Empty text ends the run with true and sends nothing to the frame.
                if (string.IsNullOrEmpty(textable.Text))
                {
                    talretecParameterSetAxis.Dispose();
                    talretecParameterSetAxis = null;
                    talretecParameterSet.Dispose();
                    talretecParameterSet = null;
                    return true;
                }

                double tempValue = double.NaN;
                // Text that double.TryParse rejects, such as "7d", also returns true without
                // sending anything.
                if (!double.TryParse(textable.Text, out tempValue))
                {
                    talretecParameterSetAxis.Dispose();
                    talretecParameterSetAxis = null;
                    talretecParameterSet.Dispose();
                    talretecParameterSet = null;
                    return true;
                }
                // Values at or above 30000 are clamped to 30000. For example, typing 45000 sends
                // 30000, while 29999.5 is sent unchanged. There is no lower bound, so 0 and
                // negative numbers pass through.
                int max = 30000;
                if (tempValue >= max)
                {
                    tempValue = max;
                }

                // The number is stored under key 40963 as a double, even though it is a count of
                // units.
                talretecParameterSetAxis.SetDouble(
                        /*设置主要刻度（单位）*/40963,
                        11,
                        tempValue);
            }
            talretecParameterSet.SetItemSet(40968, talretecParameterSetAxis);

            // This point is reached when the number is valid or the sender is not text-editable,
            // in which case the set goes out empty.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }

    /// <summary>
    /// 主要刻度（基准单位）    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateUnits::ItemName::MajorDateBaseUnit
    /// </summary>
    internal class MajorDateBaseUnitActor : HwordFrameActor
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
            //坐标轴日期Element的设置
            TalretecParameterSet talretecParameterSetAxis = new TalretecParameterSet(40968);

            // A sender that is not select-editable skips the write, and the empty 40968 set is
            // still sent.
            Talretec.Foundation.Interface.ITalretecSelectEditable selectable = args.Sender as Talretec.Foundation.Interface.ITalretecSelectEditable;
            if (selectable != null)
            {
                // The selected index goes under key 40966 unchanged. For example, index 1 writes
                // 1, with no range check.
                talretecParameterSetAxis.SetUInt(
                        /*设置主要刻度（基准单位）*/40966,
                        9,
                        selectable.SelectedIndex);
            }
            talretecParameterSet.SetItemSet(40968, talretecParameterSetAxis);

            // The frame's result is returned after both sets are disposed.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }
}
