/*
 * Applies a fill transparency typed as a percentage, after dividing the control value by 100. A
 * shape selection takes its current fill set from the shape attributes, writes that fraction as
 * alpha and sends it in a recent fill set. Other selections send one minus the fraction with the
 * background fill alpha action.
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
    internal class ShapeFillAlphaWSActor : HwordFrameActor
    {

        #region 构造函数
        public ShapeFillAlphaWSActor() { }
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

            // Preview commands change nothing and report false.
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
                // Dividing by 100 turns a control value of 30 into 0.3; without a number sender,
                // the value stays 0.
                value = sender.Value / 100f;
            }

            if (type == SelectionType.SEL_SHAPE)
            {
                //图表
                ParameterSet parameterSet = helper.GetParameterSet(ParameterType.TYPE_SHAPE_ATTRIBUTE, -1, -1);
                if (parameterSet == null)
                {
                    return false;
                }

                // The shape attributes must hold a fill subset; without one there is nothing to
                // change, so the run reports false.
                if (!parameterSet.ItemExist(talretecColor.PARA_FILL))
                {
                    return false;
                }

                ParameterSet fillParameterSet = parameterSet.GetItemSet(talretecColor.PARA_FILL);

                if (fillParameterSet == null)
                {
                    return false;
                }

                // The shape branch stores the fraction itself, so 30 becomes alpha 0.3.
                fillParameterSet.SetFloat(talretecColor.PARA_ALPHA, talretecFloatParameterSet.PARATYPE_NONE, Convert.ToSingle(value));

                // A new recent fill set carries the edited fill, with its type entry set to the
                // fill type value.
                parameterSet = new ParameterSet(talretecShapeCoreParameterSet.BGFILLRECENT);
                parameterSet.SetItemSet(talretecColor.PARA_FILL, fillParameterSet);
                parameterSet.SetUInt(talretecColor.PARA_TYPE, 6, (uint)talretecColor.PARA_FILLTYPE);
                ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_SET_FILLING_PARAMETERSET, parameterSet);
                fillParameterSet.Dispose();
                fillParameterSet = null;
                parameterSet.Dispose();
                parameterSet = null;
                return ret;
            }

            ParameterSet ps = new ParameterSet(talretecShapeCoreParameterSet.BGFILL_COLOR_INFO);
            // This branch stores the complement under key 515, so 30 becomes 1 - 0.3 = 0.7.
            ps.SetFloat(515, talretecFloatParameterSet.PARATYPE_NONE, (float)(1 - value));
            ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_BGFILL_COLOR_ALPHA, ps);
            ps.Dispose();
            ps = null;
            return ret;
        }
        #endregion
    }

}
