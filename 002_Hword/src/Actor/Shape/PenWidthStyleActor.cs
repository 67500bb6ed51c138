/*
 * Applies a line width typed into a number control. Both branches store the width as a float under
 * the width key of a set created with id 34. A shape selection sends the value as typed with
 * action 55096, while other selections convert it first and use the line width action.
 */
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;
using ParameterSet = TalretecParameterSetModule.TalretecParameterSet;

namespace Hword.Actor.Shape
{
    internal class PenWidthStyleActor : HwordFrameActor
    {
        #region 构造函数
        public PenWidthStyleActor() { }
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

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();

            bool ret = false;
            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            // A sender that is not a number control leaves the width at 0.
            double value = 0f;
            ITalretecNumberEditable sender = args.Sender as ITalretecNumberEditable;
            if (sender != null)
            {
                value = sender.Value;
            }

            ParameterSet parameterSet = new ParameterSet(34);
            if (type == SelectionType.SEL_SHAPE)
            {
                parameterSet.SetFloat(talretecColor.PARA_WIDTH, 10, (float)value);
                ret = frame.ExecuteSetAction(55096, parameterSet);
            }
            else
            {
                // For non-shape selections, the typed value passes through ConvertEmuToTwip before
                // it is stored.
                value = Hword.Util.HwordUnitConverter.ConvertEmuToTwip((float)value);
                parameterSet.SetFloat(talretecColor.PARA_WIDTH, 10, (float)value);
                ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_LINE_WIDTH, parameterSet);
            }
            // The single set is disposed after whichever action ran, and that action's result is
            // returned.
            parameterSet.Dispose();
            parameterSet = null;
            return ret;
        }
        #endregion
    }

}
