/*
 * Grows all four text-box margins by one spin step. OnRun reads the left, top, right and bottom
 * margin spins under the sender's grandparent view and raises each value. It then sends all four
 * as floats in one set to the frame's action and disposes the set after execution.
 */
using System;
using TalretecParameterSetModule;
using Hsl.Define;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Native;
namespace Hsl.Actor.Format {
    class IncreaseMarginAllActor : HslFrameActor {
        /// <summary>
        /// Returns false when there is no current frame. Otherwise it returns the result of
        /// ExecuteSetAction.
        /// </summary>
        protected override bool OnRun(RunEventArgs args) {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;
            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            set.SetFloat((int)EN_ITEM_SET_ID.Shape_Format_Size_Margin_All_Left, (int)EN_ITEM_VALUE_ID.VALUE_OBJECTSCALE, this.GetValue(args.Sender, "IDC_TextBoxMarginLeft"));
            set.SetFloat((int)EN_ITEM_SET_ID.Shape_Format_Size_Margin_All_Top, (int)EN_ITEM_VALUE_ID.VALUE_OBJECTSCALE, this.GetValue(args.Sender, "IDC_TextBoxMarginTop"));
            set.SetFloat((int)EN_ITEM_SET_ID.Shape_Format_Size_Margin_All_Right, (int)EN_ITEM_VALUE_ID.VALUE_OBJECTSCALE, this.GetValue(args.Sender, "IDC_TextBoxMarginRight"));
            set.SetFloat((int)EN_ITEM_SET_ID.Shape_Format_Size_Margin_All_Bottom, (int)EN_ITEM_VALUE_ID.VALUE_OBJECTSCALE, this.GetValue(args.Sender, "IDC_TextBoxMarginBottom"));
            bool result = frame.ExecuteSetAction(this.ActionId, set);
            set.Dispose();
            set = null;
            return result;
        }
        /// <summary>
        /// If the sender, its parent, its grandparent or the named Spin is missing, that margin is
        /// 0 instead of the action failing.
        /// </summary>
        private float GetValue(Talretec.Controls.Views.View view, string id) {
            if (view == null)
                return 0F;
            if (view.Parent == null || view.Parent.Parent == null)
                return 0F;
            var spin = view.Parent.Parent.Find(id, true) as Talretec.Controls.Widgets.Spin;
            if (spin == null)
                return 0F;
            // The spin value is formatted as display text in its unit and precision, then parsed
            // back into a double.
            var baseValue = Convert.ToDouble(UnitTypeConverter.ValueToString(spin.Value,
                        spin.Unit, spin.BaseUnit, spin.Precision, spin.Ratio));
            return this.CalcIncrease(spin, baseValue);
        }
        /// <summary>
        /// An indeterminate spin starts from its minimum. The shown value is truncated toward zero
        /// rather than rounded up, converted to logical units, raised by one increment and clamped.
        /// Example with one-to-one units: 2.7 becomes 2, and an increment of 0.5 gives 2.5.
        /// </summary>
        private float CalcIncrease(Talretec.Controls.Widgets.Spin spin, double baseValue) {
            if (spin == null)
                return 0F;

            //修改间距数值不符合规范的问题。
            if (spin.IsDontCare) baseValue = spin.Min;
            baseValue = Math.Truncate(baseValue);

            var increaseBaseValue = UnitTypeConverter.ToLogical(spin.Increase, spin.Unit, spin.BaseUnit, spin.Ratio);
            var preIncreaseValue = UnitTypeConverter.StringToValue(baseValue.ToString(), spin.Unit, spin.BaseUnit, spin.Ratio);
            return Convert.ToSingle(this.CoerseValue(spin, preIncreaseValue + increaseBaseValue));
        }
        /// <summary>
        /// Clamps to [Min, Max], with Max applied last. The argument must box a double for the cast
        /// to succeed.
        /// </summary>
        private double CoerseValue(Talretec.Controls.Widgets.Spin spin, object basevalue) {
            double dgbasevalue = (double)basevalue;
            dgbasevalue = Math.Max(spin.Min, dgbasevalue);
            dgbasevalue = Math.Min(spin.Max, dgbasevalue);
            return dgbasevalue;
        }
    }
}
