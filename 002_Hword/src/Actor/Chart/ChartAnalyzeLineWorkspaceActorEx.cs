/*
 * Turns edits in the trendline section of the property pane into set actions on the active chart.
 * Each actor builds an outer set with its SetId that holds an inner 40977 set. Item 40961 carries
 * the type index, 40962 and 40963 the values of the period and order spins, 40964 with 40971 the
 * name and its automatic flag, and 40965/40966 the forward and backward forecast. The select
 * actors return the outer set for their caller; the spin and text actors execute it themselves and
 * then dispose both sets.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    /// <summary>
    /// 趋势线类型
    /// </summary>
    internal class TrendlineTypeActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Returns null when nothing is selected (-1). Any other index becomes the type in 40961.
        /// Indices 3 and 5 also seed 40963 or 40962 with 2, matching the type values 3 and 5 that
        /// the order and period spin actors write. The inner set is disposed after being attached;
        /// the outer set goes to the caller undisposed.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet sTrendline = new TalretecParameterSet(40977);

            if (itemIndex == 3) // 多项式, 多项式幂的序列号 默认为2
            {
                sTrendline.SetUInt(40963, 9, 2);
            }
            else if (itemIndex == 5) // 移动平均, 周期序号默认为2
            {
                sTrendline.SetUInt(40962, 9, 2);
            }

            sTrendline.SetUInt(40961, 9, itemIndex);

            set.SetItemSet(40977, sTrendline);

            sTrendline.Dispose();
            sTrendline = null;

            return set;
        }
    }

    /// <summary>
    /// 多项式阶数
    /// </summary>
    internal class TrendlinePolynomialOrderActor : HwordFrameActor
    {
        /// <summary>
        /// Sends type 3 together with the spin value as the order, so changing the order keeps the
        /// type in line with TrendlineTypeActor's item 3. The spin value is cast to int, dropping
        /// any fraction, so 2.7 becomes 2.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            // A sender that is not a Spin makes the run return false without changing the chart.
            Spin iTalretecSelectEditable = args.Sender as Spin;
            if (iTalretecSelectEditable == null)
            {
                return false;
            }

            int nSelect = (int)iTalretecSelectEditable.Value;
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet sTrendline = new TalretecParameterSet(40977);
            sTrendline.SetUInt(40961, 9, 3);
            sTrendline.SetUInt(40963, 9, nSelect);
            set.SetItemSet(40977, sTrendline);
            bool bRet = activeFrame.ExecuteSetAction(this.ActionId, set);

            sTrendline.Dispose();
            sTrendline = null;
            set.Dispose();
            set = null;

            return bRet;
        }
    }

    /// <summary>
    /// 移动平均周期
    /// </summary>
    internal class TrendlineMovingAvgPeriodActor : HwordFrameActor
    {
        /// <summary>
        /// Follows the same pattern as the order actor, but with type 5 and the value in 40962. For
        /// example, a spin value of 4 sends type 5 with period 4.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            Spin iTalretecSelectEditable = args.Sender as Spin;
            if (iTalretecSelectEditable == null)
            {
                return false;
            }

            int nSelect = (int)iTalretecSelectEditable.Value;
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet sTrendline = new TalretecParameterSet(40977);
            sTrendline.SetUInt(40961, 9, 5);
            sTrendline.SetUInt(40962, 9, nSelect);
            set.SetItemSet(40977, sTrendline);

            bool bRet = activeFrame.ExecuteSetAction(this.ActionId, set);
            sTrendline.Dispose();
            sTrendline = null;
            set.Dispose();
            set = null;

            return bRet;
        }
    }

    internal class TrendlineNameActor : HwordSelectEditableActor
    {
        /// <summary>
        /// Item 0 sets 40971 to 1 and item 1 sets it to 0; both also reset the name text in 40964.
        /// Any other non-negative index still returns a set, with an empty inner set attached. An
        /// index of -1 returns null.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet sTrendline = new TalretecParameterSet(40977);
            if (itemIndex == 0)  // 自动生成的名称
            {
                sTrendline.SetUInt(40971, 9, 1);
                sTrendline.SetString(40964, "");

            }
            else if (itemIndex == 1) // 自定义名称
            {
                sTrendline.SetUInt(40971, 9, 0);
                sTrendline.SetString(40964, "");
            }

            set.SetItemSet(40977, sTrendline);

            sTrendline.Dispose();
            sTrendline = null;

            return set;
        }
    }

    internal class TrendlineCustomNameActor : HwordFrameActor
    {
        /// <summary>
        /// Typing a name also forces 40971 to 0, the same value item 1 of TrendlineNameActor sends,
        /// so entering text switches the trendline to its custom name. The text is sent unchanged,
        /// including when it is empty.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            ITalretecTextEditable iTalretecEditable = args.Sender as ITalretecTextEditable;
            if (iTalretecEditable == null)
            {
                return false;
            }

            string sText = iTalretecEditable.Text;
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet sTrendline = new TalretecParameterSet(40977);
            sTrendline.SetUInt(40971, 9, 0);
            sTrendline.SetString(40964, sText);
            set.SetItemSet(40977, sTrendline);

            bool bRet = activeFrame.ExecuteSetAction(this.ActionId, set);
            sTrendline.Dispose();
            sTrendline = null;
            set.Dispose();
            set = null;

            return bRet;
        }
    }

    /// <summary>
    /// 趋势线预测前推
    /// </summary>
    internal class TrendlineForecastForwardActor : HwordFrameActor
    {
        /// <summary>
        /// Parses the text with double.TryParse under the current culture. Text that fails, such as
        /// an empty box, returns false and sends nothing. A value like 1.5 goes into 40965 as a
        /// double.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            ITalretecTextEditable iTalretecEditable = args.Sender as ITalretecTextEditable;
            if (iTalretecEditable == null)
            {
                return false;
            }

            string sText = iTalretecEditable.Text;
            double doubleVal = 0.0;
            if (!double.TryParse(sText, out doubleVal))
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet sTrendline = new TalretecParameterSet(40977);
            sTrendline.SetDouble(40965, 11, doubleVal);
            set.SetItemSet(40977, sTrendline);
            bool bRet = activeFrame.ExecuteSetAction(this.ActionId, set);
            sTrendline.Dispose();
            sTrendline = null;
            set.Dispose();
            set = null;

            return bRet;
        }
    }

    /// <summary>
    /// 趋势线预测后推
    /// </summary>
    internal class TrendlineForecastBackwardActor : HwordFrameActor
    {
        /// <summary>
        /// Mirrors the forward actor, with the same parsing and failure rules, but writes the
        /// parsed value into 40966.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            ITalretecTextEditable iTalretecEditable = args.Sender as ITalretecTextEditable;
            if (iTalretecEditable == null)
            {
                return false;
            }

            string sText = iTalretecEditable.Text;
            double doubleVal = 0.0;
            if (!double.TryParse(sText, out doubleVal))
            {
                return false;
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet sTrendline = new TalretecParameterSet(40977);
            sTrendline.SetDouble(40966, 11, doubleVal);
            set.SetItemSet(40977, sTrendline);

            bool bRet = activeFrame.ExecuteSetAction(this.ActionId, set);

            sTrendline.Dispose();
            sTrendline = null;
            set.Dispose();
            set = null;

            return bRet;
        }
    }
}
