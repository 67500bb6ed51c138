/*
 * Applies a check box state to P_HO_BOX_AUTOFIT. The value is placed in a text-box parameter set,
 * which is nested under P_HO_BOX_ALL in a node-property set and applied to the active frame with
 * set action 55610.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;

using TalretecParameterSetModule;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 글상자 글자 없으면 개체 높이 자동조절액터
    /// </summary>
    internal class ShapeTextAutoFitActor : HwordFrameActor
    {
        #region Override(HwordFrameActor)

        /// <summary>
        /// 액터를 실행할 경우 발생하는 이벤트
        /// </summary>
        /// <param name="args">런 이벤트 인자</param>
        /// <returns>실행 여부</returns>
        protected override bool OnRun(RunEventArgs args)
        {
            // A sender that is not ITalretecCheckable returns false, and no parameter set is
            // created.
            if (!(args.Sender is ITalretecCheckable autoFitCommand))
            {
                return false;
            }

            TalretecParameterSet autoFitParamSet = new TalretecParameterSet((int)EHwordElementType.HwordTextBox);

            bool? IsChecked = autoFitCommand.IsChecked;
            // Checked maps to eTrueValue, and unchecked maps to eFalseValue.
            autoFitParamSet.SetInt(P_HO_BOX_AUTOFIT, EHwordParameterType.PrmNU_CheckBox_Sel, IsChecked.Value ? (int)EHwordRunState.eTrueValue : (int)EHwordRunState.eFalseValue);

            TalretecParameterSet param = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);
            param.SetItemSet(P_HO_BOX_ALL, autoFitParamSet);
            // The inner set is disposed once it is attached, and nothing below uses it; the outer
            // set is disposed on every path after this point.
            autoFitParamSet.Dispose();
            autoFitParamSet = null;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                param.Dispose();
                param = null;
                return false;
            }
            // The frame's result becomes the return value.
            bool result = frame.ExecuteSetAction(55610, param);

            param.Dispose();
            param = null;

            return result;
        }

        #endregion
    }

}
