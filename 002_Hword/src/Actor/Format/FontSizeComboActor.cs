/*
 * Applies the size entered or spun in the font size combo to the active frame. It builds action
 * 55403, loads its default parameters and sets the new size before executing it. When the
 * selection holds mixed sizes, the value is not used; the size is stepped up or down through
 * separate actions instead.
 */
using System;


using Talretec.Controls;




namespace Hword.Actor.Format
{

    /// <summary>
    /// 字符排版中字号ComBoList对应Actor
    /// </summary>
    internal class FontSizeComboActor : HwordFrameActor
    {

        #region 功能处理
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {

            // 获得活动窗口
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            Talretec.Controls.Widgets.SpinCombo combo = args.Sender as Talretec.Controls.Widgets.SpinCombo;
            if (combo == null)
            {
                return false;
            }

            // 组合框改动时不弹出下拉列表框
            if (args.CommandType == CommandType.Select)
            {
                return false;
            }


            //个别文本并存两种字号，此时ComboList显示为空白
            if (combo.IsDontCare)
            {
                // With mixed sizes only the repeat-up and repeat-down commands act, through
                // actions 54551 and 54550. Success means DoAction returned 0, and any other
                // command returns false.
                int id = -1;
                if (args.CommandType == CommandType.Previous_RepeatUp)
                {
                    id = HwordAppModule.HwordActionManager.GetInstance().DoAction(frame.Marker, frame.ActiveView.GetViewProxy(), frame.Document, 54551);
                }
                else if (args.CommandType == CommandType.Previous_RepeatDown)
                {
                    id = HwordAppModule.HwordActionManager.GetInstance().DoAction(frame.Marker, frame.ActiveView.GetViewProxy(), frame.Document, 54550);
                }
                else
                {
                    id = -1;
                }
                return id == 0;
            }

            // 值改动时生成Action并执行命令
            int iActionId = 55403;
            // 建立对话框参数项
            TalretecParameterSetModule.TalretecAction action = ((HwordFrame)HwordFrameManager.Instance.ActiveFrame).CreateAction(iActionId);
            if (action == null)
            {
                return false;
            }

            TalretecParameterSetModule.TalretecParameterSet para = new TalretecParameterSetModule.TalretecParameterSet(1);

            // The current value is formatted in points using the default point precision and the
            // combo's base unit and ratio, then parsed back into a double. An empty string leaves
            // the size at 0.
            string sizeResult = Talretec.Controls.UnitTypeConverter.ValueToString(combo.Cur, Talretec.Controls.UnitType.Point, combo.BaseUnit, Talretec.Controls.DefaultPrecision.GetDefaultPrecision(Talretec.Controls.UnitType.Point, false), combo.Ratio, null);

            double size = 0;
            if (sizeResult.Length > 0)
            {
                size = Convert.ToDouble(sizeResult);
            }

            // If the defaults cannot be loaded, both the set and the action are disposed and
            // nothing is executed.
            if (!action.GetDefault(para))
            {
                if (para != null)
                {
                    para.Dispose();
                    para = null;
                }
                action.Dispose();

                return false;
            }
            // Item 516 with type code 10 carries the size, matching the font dialog converter's
            // entry for its dialog item 1.
            para.SetFloat(516, 10, (float)size);
            //执行Action
            bool result = false;
            result = ((HwordFrame)frame).ExecuteSetAction(iActionId, para);
            action.Dispose();
            action = null;
            para.Dispose();
            para = null;

            return result;
        }


        #endregion
    }
}
