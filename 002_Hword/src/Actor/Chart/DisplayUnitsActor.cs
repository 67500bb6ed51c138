/*
 * Two actors for the display unit of a value axis. Both write flat entries on a 40966 set nested
 * under an outer set keyed by SetId. ShowDisplayUnitsActor sends a check box state to the active
 * frame at once. DisplayUnitsActor builds a set from a list index and returns it to its caller
 * without running any action. Both actors write the label flag under key 40963, so a unit chosen
 * from the list also decides that flag.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;



namespace Hword.Actor.Chart
{
    /// <summary>
    /// 显示单位图例标签    Talretec::Doc::Nids::Style::Chart::Axis::Element::Units::ItemName::ShowDisplayUnits
    /// </summary>
    internal class ShowDisplayUnitsActor : HwordFrameActor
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
            // Any sender that is not checkable returns false before any set is built.
            Talretec.Foundation.Interface.ITalretecCheckable checkable = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
            if (checkable == null)
            {
                return false;
            }
            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);
            //坐标轴Element的设置
            TalretecParameterSet talretecParameterSetAxis = new TalretecParameterSet(40966);

            // This flag is not inverted: checked writes 1 and unchecked writes 0 under key 40963.
            talretecParameterSetAxis.SetUInt(
                    /*设置显示单位图例标签*/40963,
                    9,
                    checkable.IsChecked.Value ? 1 : 0);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetAxis);

            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }

    /// <summary>
    /// 显示单位    Talretec::Doc::Nids::Style::Chart::Axis::Element::Units::ItemName::DisplayUnit
    /// </summary>
    internal class DisplayUnitsActor : HwordSelectEditableActor
    {
        /// <summary>
        /// 获取参数属性
        /// </summary>
        /// <param name="groupIndex">组索引</param>
        /// <param name="itemIndex">项索引</param>
        /// <returns>参数属性</returns>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // An item index of -1 returns null before any set exists.
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);
            //坐标轴Element的设置
            TalretecParameterSet talretecParameterSetAxis = new TalretecParameterSet(40966);

            // The list index itself becomes the unit kind under key 40962.
            talretecParameterSetAxis.SetUInt(
                        /*显示单位种类*/40962,
                        9,
                        itemIndex);
            // Index 0 turns the key 40963 flag off, and any other index turns it on. For example,
            // index 3 writes 3 at 40962 and 1 at 40963, while index 0 writes 0 at both keys.
            bool isSetDisplayUnitsValue = true;
            if (itemIndex == 0)
            {
                isSetDisplayUnitsValue = false;
            }

            talretecParameterSetAxis.SetUInt(
                        /*设置显示单位图例标签*/40963,
                        9,
                        isSetDisplayUnitsValue ? 1 : 0);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetAxis);
            // Only the nested set is disposed here. The outer set is returned for the caller to
            // dispose.
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            return talretecParameterSet;
        }
    }
}
