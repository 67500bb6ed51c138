/*
 * Applies a gradient direction chosen from a list, using the base class tables. A shape selection
 * reads chartUImap and sends a chart gradient orientation action. Any other selection reads
 * shapeUImap and sends action 55619, with the values wrapped in an outer set.
 */
using System.Collections.Generic;
using Talretec.Controls;
using HwordAppModule;
using Talretec.Controls.Xaml;
using Talretec.Controls.Widgets;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;
using ParameterSet = TalretecParameterSetModule.TalretecParameterSet;

namespace Hword.Actor.Shape
{
    internal class GradientDirectionActor : BaseGradientDirectionActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();
            int actionId = 0;

            List sender = args.Sender as List;
            if (sender == null || sender.Id == null)
            {
                return false;
            }

            // A negative index means no selection; either table has rows only for indexes 0 to 17.
            int index = sender.SelectedIndex;
            if (index < 0)
            {
                return false;
            }

            int orientation = 0;
            int position = 0;

            if (type == SelectionType.SEL_SHAPE)
            {
                // Only column 0 is sent here, stored under both shade type keys. For index 13 the
                // chart row is {left top, 7}, so left top is written twice.
                orientation = chartUImap[index, 0];
                position = chartUImap[index, 1];
                actionId = talretecChartApp.ACTIONID_CHART_FILL_GRADIENT_ORIENTATION;
                ParameterSet parameterSet = new ParameterSet(talretecColorParameterSet.PARASET_TERM);
                parameterSet.SetUInt(talretecColor.PARA_SHADE_TYPE, talretecCoreParameterSet.UINT32, (uint)orientation);
                parameterSet.SetUInt(talretecColor.PARA_SHADE_TYPE2, talretecCoreParameterSet.UINT32, (uint)orientation);
                bool ret = frame.ExecuteSetAction(actionId, parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
                return ret;
            }
            else
            {
                // The same index 13 reads {left top, 5} from shapeUImap, and both values are sent.
                orientation = shapeUImap[index, 0];
                position = shapeUImap[index, 1];
                // ws
                actionId = 55619;
                ParameterSet colorParameterSet = new ParameterSet(talretecShapeCoreParameterSet.BGFILL_COLOR_INFO);
                colorParameterSet.SetUInt(talretecShapeApp.INDEX_BGFILL_GRADIENT_DIRECTION, talretecCoreParameterSet.UINT32, (uint)orientation);
                // Column 1 goes under the gradient color key here, whereas the base class puts it
                // under the shade key.
                colorParameterSet.SetUInt(talretecShapeApp.INDEX_BGFILL_GRADIENT_COLOR, talretecCoreParameterSet.UINT32, (uint)position);

                // The color set is nested under key 552 of an outer set created with id 34, and
                // the action receives that outer set.
                ParameterSet attrParameterSet = new ParameterSet(34);
                attrParameterSet.SetItemSet(552, colorParameterSet);
                bool ret = frame.ExecuteSetAction(actionId, attrParameterSet);
                // The outer set is disposed first, then the nested color set, both after the
                // action returns.
                attrParameterSet.Dispose();
                attrParameterSet = null;
                colorParameterSet.Dispose();
                colorParameterSet = null;
                return ret;
            }
        }

        #region 构造函数
        public GradientDirectionActor() { }
        #endregion
    }

}
