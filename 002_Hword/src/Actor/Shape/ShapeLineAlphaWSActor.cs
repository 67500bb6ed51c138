/*
 * Applies a line transparency typed as a percentage, working one level deeper than the fill alpha
 * actor. For a shape selection, the recent line set holds a line subset, which holds a fill
 * subset. The fraction goes into that fill, and each level is written back into its parent before
 * the outline action runs. Other selections send one minus the fraction with the line fill alpha
 * action.
 */
using System;
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;
using ParameterSet = TalretecParameterSetModule.TalretecParameterSet;

namespace Hword.Actor.Shape
{
	internal class ShapeLineAlphaWSActor : HwordFrameActor
    {

        #region 构造函数
        public ShapeLineAlphaWSActor() { }
        #endregion

        #region 重载方法
        /// <summary>
        /// 主方法
        /// </summary>
        /// <param name="args"></param>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            if (CommandTypeUtil.IsPrevious(args.CommandType))//预览
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();

            bool ret = false;
            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            double value = 0f;
            ITalretecNumberEditable sender = args.Sender as ITalretecNumberEditable;
            if (sender != null)
            {
                // A control value of 40 becomes 0.4; without a number sender, it stays 0.
                value = sender.Value / 100f;
            }

            if (type == SelectionType.SEL_SHAPE)
            {
                //图表
                ParameterSet parameterSet = helper.GetParameterSet(ParameterType.TYPE_LINE_RECENT, -1, -1);
                if (parameterSet == null)
                {
                    return false;
                }

                // Each level, the line and then its fill, must exist; a missing one ends the run
                // with false.
                if (!parameterSet.ItemExist(talretecColor.PARA_LINE))
                {
                    return false;
                }

                ParameterSet lineParameterSet = parameterSet.GetItemSet(talretecColor.PARA_LINE);
                if (lineParameterSet == null)
                {
                    return false;
                }

                if (!lineParameterSet.ItemExist(talretecColor.PARA_FILL))
                {
                    return false;
                }

                ParameterSet fillParameterSet = lineParameterSet.GetItemSet(talretecColor.PARA_FILL);
                if (fillParameterSet == null)
                {
                    return false;
                }

                // The fraction is written as the fill alpha, so 40 gives 0.4.
                fillParameterSet.SetFloat(talretecColor.PARA_ALPHA, talretecFloatParameterSet.PARATYPE_NONE, Convert.ToSingle(value));
                // The edited fill is put back into the line, the line's type entry is set to the
                // fill type, and the line is put back into the outer set, in that order, so the
                // set sent to the action holds the change.
                lineParameterSet.SetItemSet(talretecColor.PARA_FILL, fillParameterSet);
                lineParameterSet.SetUInt(talretecColor.PARA_TYPE, 6, (uint)talretecColor.PARA_FILLTYPE);
                parameterSet.SetItemSet(talretecColor.PARA_LINE, lineParameterSet);
                ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_SET_OUTLINE_PARAMETERSET, parameterSet);

                // After the action returns, the sets are disposed from the innermost fill
                // outwards.
                fillParameterSet.Dispose();
                fillParameterSet = null;
                lineParameterSet.Dispose();
                lineParameterSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return ret;
            }

            ParameterSet ps = new ParameterSet(talretecShapeCoreParameterSet.BGFILL_COLOR_INFO);
            // Non-shape selections store the complement under key 515, so 40 becomes 0.6.
            ps.SetFloat(515, talretecFloatParameterSet.PARATYPE_NONE, (float)(1 - value));
            ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_LINE_FILL_COLOR_ALPHA, ps);
            ps.Dispose();
            ps = null;
            return ret;
        }
        #endregion
    }

}
