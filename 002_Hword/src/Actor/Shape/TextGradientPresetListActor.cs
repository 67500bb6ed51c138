/*
 * Applies the gradient preset picked in a list by running kShapeOulineFill on the active frame.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HwordAppModule;
using HwordDefine.Default;

namespace Hword.Actor.Shape
{
    class TextGradientPresetListActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                return false;
            }

            List list = args.Sender as List;
            // A list without an Id is rejected, as is a sender that is not a list.
            if (list == null || list.Id == null)
            {
                return false;
            }

            int selectedIndex = list.SelectedIndex;
            if (selectedIndex < 0)
            {
                return false;
            }
            TalretecParameterSet parameterSet = new TalretecParameterSet((int)TalretecPageActionSet.kFillGradientPreset);
            // The selected index becomes the preset style id directly, so the first preset sends 0
            // and the fifth sends 4.
            parameterSet.SetUInt((int)TalretecShapeItemID.kGradientFillType, (int)TalretecGradientFillItemID.kPresetStyleID, selectedIndex);
            bool isExecute = frame.ExecuteSetAction((int)TalretecShapeActionSet.kShapeOulineFill, parameterSet);
            // The set is disposed after execution, and only the result is returned.
            parameterSet.Dispose();
            parameterSet = null;
            return isExecute;
        }
    }
}
