/*
 * Two actors for the base unit of a date axis. BaseDateUnitAutoActor writes an inverted check box
 * flag, and BaseDateUnitActor writes the selected list index. Each actor writes its entry directly
 * on a 40968 set, with no 40961 level, and that set is nested under key 40968 of an outer set
 * keyed by SetId. Both send the outer set through ExecuteSetAction even when the sender has an
 * unexpected type. In that case the 40968 set is sent empty.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;


namespace Hword.Actor.Chart
{
    /// <summary>
    /// 基准单位（自动）    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateUnits::ItemName::BaseDateUnitAuto
    /// </summary>
    internal class BaseDateUnitAutoActor : HwordFrameActor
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

            // A sender that is not checkable is not treated as an error: the flag is skipped, and
            // the empty 40968 set is still sent.
            Talretec.Foundation.Interface.ITalretecCheckable checkable = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
            if (checkable != null)
            {
                // Checked writes 0 and unchecked writes 1 under key 40968, the same number the set
                // itself is stored under in the outer set.
                talretecParameterSetAxis.SetUInt(
                        /*基准单位（自动）*/40968,
                        9,
                        checkable.IsChecked.Value ? 0 : 1);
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

    /// <summary>
    /// 基准单位    Talretec::Doc::Nids::Style::Chart::Axis::Element::DateUnits::ItemName::BaseDateUnit
    /// </summary>
    internal class BaseDateUnitActor : HwordFrameActor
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

            // A sender that is not select-editable skips the write, but the action still runs with
            // an empty 40968 set.
            Talretec.Foundation.Interface.ITalretecSelectEditable selectable = args.Sender as Talretec.Foundation.Interface.ITalretecSelectEditable;
            if (selectable != null)
            {
                // The index is written as it is, so index 2 writes 2 under key 40969. No range
                // check is made.
                talretecParameterSetAxis.SetUInt(
                        /*设置基准单位*/40969,
                        9,
                        selectable.SelectedIndex);
            }
            talretecParameterSet.SetItemSet(40968, talretecParameterSetAxis);

            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }
}
