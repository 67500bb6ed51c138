/*
 * Three actors for the minor tick unit of a date axis, in the same pattern as the major date unit
 * actors but with different keys. Each writes one entry directly on a 40968 set, which is nested
 * under key 40968 of an outer set keyed by SetId, and sends the outer set with ActionId through
 * ExecuteSetAction. MinorDateUnitAutoActor writes an inverted check box flag, MinorDateUnitActor
 * writes a parsed number, and MinorDateBaseUnitActor writes a selected list index. When the sender
 * has an unexpected type, the entry is skipped and the empty 40968 set is still sent.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;


namespace Hword.Actor.Chart
{
    /// <summary>
    /// 由刻度（单位）（自动）    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateUnits::ItemName::MinorDateUnitAuto
    /// </summary>
    internal class MinorDateUnitAutoActor : HwordFrameActor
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

            // A sender that is not checkable writes no flag, but the action still runs.
            Talretec.Foundation.Interface.ITalretecCheckable checkable = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
            if (checkable != null)
            {
                // Checked writes 0 and unchecked writes 1 under key 40964.
                talretecParameterSetAxis.SetUInt(
                        /*设置由刻度（单位）（自动）*/40964,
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
    /// 由刻度（单位）    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateUnits::ItemName::MinorDateUnit
    /// </summary>
    internal class MinorDateUnitActor : HwordFrameActor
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

            // Both sets already exist here. For that reason each early exit below disposes them
            // before returning true.
            Talretec.Foundation.Interface.ITalretecTextEditable textable = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
            if (textable != null)
            {
                // Empty text returns true and sends nothing.
                if (string.IsNullOrEmpty(textable.Text))
                {
                    talretecParameterSetAxis.Dispose();
                    talretecParameterSetAxis = null;
                    talretecParameterSet.Dispose();
                    talretecParameterSet = null;
                    return true;
                }

                double tempValue = double.NaN;
                // Unparsable text, such as "3 days", returns true and sends nothing.
                if (!double.TryParse(textable.Text, out tempValue))
                {
                    talretecParameterSetAxis.Dispose();
                    talretecParameterSetAxis = null;
                    talretecParameterSet.Dispose();
                    talretecParameterSet = null;
                    return true;
                }
                // Unlike the major date unit, no cap is applied, so typing 45000 sends 45000 under
                // key 40965.
                talretecParameterSetAxis.SetDouble(
                        /*设置由刻度（单位）*/40965,
                        11,
                        tempValue);
            }
            // This point is reached with a valid number, or with an empty set when the sender is
            // not text-editable.
            talretecParameterSet.SetItemSet(40968, talretecParameterSetAxis);


            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }

    /// <summary>
    /// 由刻度（基准单位）    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateUnits::ItemName::MinorDateBaseUnit
    /// </summary>
    internal class MinorDateBaseUnitActor : HwordFrameActor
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

            // A sender that is not select-editable skips the write, but the empty set is still
            // sent.
            Talretec.Foundation.Interface.ITalretecSelectEditable selectable = args.Sender as Talretec.Foundation.Interface.ITalretecSelectEditable;
            if (selectable != null)
            {
                // The index goes under key 40967 unchanged, with no range check.
                talretecParameterSetAxis.SetUInt(
                        /*设置由刻度（基准单位）*/40967,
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
