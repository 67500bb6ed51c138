/*
 * Two actors for the minor tick unit of a value axis. Each writes one entry directly on a 40966
 * set, which is nested under key 40966 of an outer set keyed by SetId. MinorUnitAutoActor writes
 * an inverted check box flag under key 40966. MinorUnitActor writes a parsed number under key
 * 40967. Both run the outer set with ActionId through ExecuteSetAction and dispose the sets
 * afterward.
 */
using Talretec.Foundation.Interface;

using TalretecParameterSetModule;



namespace Hword.Actor.Chart
{
    /// <summary>
    /// 由刻度（自动）    Talretec::Doc::Nids::Style::Chart::Axis::Element::Units::ItemName::MinorUnitAuto
    /// </summary>
    internal class MinorUnitAutoActor : HwordFrameActor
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

            // Checked writes 0 and unchecked writes 1. The key is 40966, the same number the set
            // is stored under in the outer set.
            talretecParameterSetAxis.SetUInt(
                    /*设置由刻度（自动）*/40966,
                    9,
                    checkable.IsChecked.Value ? 0 : 1);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetAxis);

            // The frame's result is kept so both sets can be disposed before it is returned.
            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }

    /// <summary>
    /// Writes a typed minor tick spacing for a value axis to the active frame.
    /// </summary>
    internal class MinorUnitActor : HwordFrameActor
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
            if (string.IsNullOrEmpty(textable.Text))
            {
                return true;
            }


            TalretecParameterSet talretecParameterSet = new TalretecParameterSet(base.SetId);
            //坐标轴Element的设置
            TalretecParameterSet talretecParameterSetAxis = new TalretecParameterSet(40966);

            double value = double.NaN;
            // TryParse always assigns value, so NaN is never sent. Text it rejects returns true
            // with nothing sent.
            if (!double.TryParse(textable.Text, out value))
            {
                return true;
            }
            // A parsed value such as "0.5" is written under key 40967, with no bounds applied.
            talretecParameterSetAxis.SetDouble(40967,
                11, value);

            talretecParameterSet.SetItemSet(40966, talretecParameterSetAxis);


            bool ret = frame.ExecuteSetAction(base.ActionId, talretecParameterSet);
            talretecParameterSetAxis.Dispose();
            talretecParameterSetAxis = null;
            talretecParameterSet.Dispose();
            talretecParameterSet = null;
            return ret;
        }
    }
}
