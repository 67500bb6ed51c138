/*
 * Applies a gradient angle typed into a number control. For a shape selection, the angle goes into
 * a gradient set nested in a recent fill set and is sent as the whole filling parameter set. For
 * other selections, it is sent alone as the background fill angle.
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
    internal class GradientAngleActor : HwordFrameActor
    {
        #region 构造函数
        public GradientAngleActor() { }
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

            // Preview commands are ignored, so only non-preview commands change the fill.
            if (CommandTypeUtil.IsPrevious(args.CommandType))//预览
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();
            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            // A sender that is not a number control leaves the angle at 0.
            double value = 0f;
            ITalretecNumberEditable sender = args.Sender as ITalretecNumberEditable;
            if (sender != null)
            {
                value = sender.Value;
            }

            bool ret = false;
            if (type == SelectionType.SEL_SHAPE)
            {
                ParameterSet parameterSet = new ParameterSet(talretecShapeCoreParameterSet.BGFILLRECENT);

                ParameterSet gradParameterSet = new ParameterSet(talretecColorParameterSet.PARASET_GRADIENT);
                // The angle is stored as a float under key 40962 of the gradient set; entering 45
                // stores 45.
                gradParameterSet.SetFloat(40962, talretecFloatParameterSet.PARATYPE_NONE, (float)value);

                parameterSet.SetItemSet(talretecColor.PARA_GRADIANT, gradParameterSet);
                // The outer set carries the gradient under PARA_GRADIANT, and its type entry holds
                // the gradient type value.
                parameterSet.SetUInt(talretecColor.PARA_TYPE, 6, (uint)talretecColor.PARA_GRADIANTTYPE);

                ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_SET_FILLING_PARAMETERSET, parameterSet);
                // The outer set is disposed after the action, and the non-shape branch does the
                // same for its own set.
                parameterSet.Dispose();
                parameterSet = null;
            }
            else
            {
                ParameterSet tempSet = new ParameterSet(talretecShapeCoreParameterSet.BGFILL_COLOR_INFO);
                // For other selections the same number goes under the fill angle index, so 45 is
                // sent as 45f with the background angle action.
                tempSet.SetFloat(talretecShapeApp.INDEX_BGFILL_FILL_ANGLE, talretecFloatParameterSet.PARATYPE_NONE, System.Convert.ToSingle(value));
                ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_FILL_BGANGLE, tempSet);
                tempSet.Dispose();
                tempSet = null;
            }

            return ret;
        }
        #endregion
    }
}
