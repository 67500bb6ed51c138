/*
 * Applies an outline choice from a tab control to the current selection. For a shape selection,
 * tabs 0 and 3 run other registered actors and tabs 1 and 2 apply a recent outline brush. For any
 * other selection, tabs 0 and 1 run other actors and tab 2 sends the stored workspace line
 * gradient.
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
    internal class OutlineFillTabActor : HwordFrameActor
    {

        #region 构造函数
        public OutlineFillTabActor() { }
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

            Tab tab = args.Sender as Tab;
            if (tab == null)
            {
                return false;
            }

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();
            int index = tab.SelectedIndex;
            // As in the fill tab actor, the selection type decides which of the two tab numberings
            // the index belongs to.
            if (type == SelectionType.SEL_SHAPE)
            {
                if (index == 0)
                {
                    return HwordApp.ActorManager.Run("OutlineEmptyWS");
                }
                else if (index >= 1 && index <= 2)
                {
                    HwordUIHelper helper = HwordFrame.GetUIHelper();
                    // The second argument is true here, where the fill tab actor passes false.
                    // Tabs 1 and 2 are used as they are, with no swap, and a missing brush reports
                    // false.
                    ParameterSet recentBrushParameterSet = helper.GetRecentBrush(index, true);
                    if (recentBrushParameterSet == null)
                    {
                        return false;
                    }

                    // The brush is nested under the line key of a new line brush set, and the
                    // outline action receives that set; only this outer set is disposed here.
                    ParameterSet lineParameterSet = new ParameterSet(talretecShapeCoreParameterSet.BGLINE_BRUSH);
                    lineParameterSet.SetItemSet(talretecColor.PARA_LINE, recentBrushParameterSet);
                    bool ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_SET_OUTLINE_PARAMETERSET, lineParameterSet);
                    lineParameterSet.Dispose();
                    lineParameterSet = null;
                    return ret;
                }
                else if (index == 3)
                {
                    // Any shape tab index other than 0 to 3 falls through to the final false.
                    return HwordApp.ActorManager.Run("ChartLineAuto");
                }
            }
            else
            {
                switch (index)
                {
                    case 0:
                        return HwordApp.ActorManager.Run("OutlineEmptyWS");
                    case 1:
                        return HwordApp.ActorManager.Run("OutlineColorWS");
                    case 2:
                        return OnRunGradiantFill(frame);
                    default:
                        return false;
                }
            }
            return false;
        }

        private bool OnRunGradiantFill(HwordFrame frame)
        {
            // The stored line gradient property, read with as, is null if it is not a
            // ParameterSet, and it is passed on without being disposed here.
            ParameterSet parameterSet = HwordApp.Instance.AppProperty.GetProperty(HwordDefine.Default.FrameProperty.PROPERTY_WORKSPACE_LINE_GRADIENT) as ParameterSet;
            return frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_LINE_WORKSPACE_GRAD_INFO, parameterSet);
        }
        #endregion
    }

}
