/*
 * Applies a preset gradient picked from a list. A shape selection fetches the preset's gradient
 * set from the UI helper and sends it inside a recent fill set. Any other selection sends only the
 * list index, wrapped in an outer set, with action 55618.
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
    internal class GradientPresetListActor : HwordFrameActor
    {
        #region 重载方法
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            List sender = args.Sender as List;
            if (sender == null || sender.Id == null)
            {
                return false;
            }

            // A negative index means nothing is picked, so the run reports false.
            int index = sender.SelectedIndex;
            if (index < 0)
            {
                return false;
            }

            HwordMarkerProxy marker = frame.Marker;
            SelectionType type = marker.GetSelectionType();

            HwordUIHelper helper = frame.FrameProxy.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            bool ret = false;
            if (type == SelectionType.SEL_SHAPE)
            {
                ParameterSet parameterSet = new ParameterSet(talretecShapeCoreParameterSet.BGFILLRECENT);
                // The UI helper is asked for the original fill gradient at the picked index; if it
                // returns none, the run reports false.
                ParameterSet presetSet = helper.GetParameterSet(ParameterType.TYPE_FILL_GRADIENT_ORIGINAL, -1, index);
                if (presetSet == null)
                {
                    return false;
                }

                parameterSet.SetItemSet(talretecColor.PARA_GRADIANT, presetSet);
                // The outer set's type entry is set to the gradient type value, as in the gradient
                // angle actor.
                parameterSet.SetUInt(talretecColor.PARA_TYPE, 6, (uint)talretecColor.PARA_GRADIANTTYPE);
                // The preset set is disposed right after it is nested and before the action runs.
                presetSet.Dispose();
                presetSet = null;

                ret = frame.ExecuteSetAction(talretecShapeApp.ACTION_ID_SET_FILLING_PARAMETERSET, parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
            }
            else
            {
                ParameterSet parameterSet = new ParameterSet(34);
                ParameterSet presetSet = new ParameterSet(talretecShapeCoreParameterSet.BGFILL_COLOR_INFO);
                // The raw list index is the preset number here: item 4 sends 4 under the base
                // gradient key, nested under key 552 of a set created with id 34.
                presetSet.SetUInt(talretecShapeApp.INDEX_BGFILL_BASE_GRADIENT, talretecCoreParameterSet.UINT32, (uint)index);
                parameterSet.SetItemSet(552, presetSet);
                ret = frame.ExecuteSetAction(55618, parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
                presetSet.Dispose();
                presetSet = null;
            }
            return ret;
        }
        #endregion
    }

}
