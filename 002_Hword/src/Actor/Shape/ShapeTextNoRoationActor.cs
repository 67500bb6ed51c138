/*
 * Applies a check box state to P_HO_BOX_TXTNOROTATION. The value goes into a text-box parameter
 * set nested under P_HO_BOX_ALL in a node-property set, which set action 55610 applies to the
 * active frame.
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
    /// 글상자 세로 쓰기방향 문자 회전 하지만 적용 액터
    /// </summary>
    internal class ShapeTextNoRoationActor : HwordFrameActor
    {
        #region Override(HwordFrameActor)

        /// <summary>
        /// 액터를 실행할 경우 발생하는 이벤트
        /// </summary>
        /// <param name="args">런 이벤트 인자</param>
        /// <returns>실행 여부</returns>
        protected override bool OnRun(RunEventArgs args)
        {
            // Only ITalretecCheckable senders are handled; others return false.
            if (!(args.Sender is ITalretecCheckable checkableCommand))
            {
                return false;
            }

            TalretecParameterSet rotateParamSet = new TalretecParameterSet((int)EHwordElementType.HwordTextBox);

            bool? IsChecked = checkableCommand.IsChecked;
            // Checked sends eTrueValue, and unchecked sends eFalseValue.
            rotateParamSet.SetInt(P_HO_BOX_TXTNOROTATION, EHwordParameterType.PrmNU_CheckBox_Sel, IsChecked.Value ? (int)EHwordRunState.eTrueValue : (int)EHwordRunState.eFalseValue);

            TalretecParameterSet param = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);
            param.SetItemSet(P_HO_BOX_ALL, rotateParamSet);
            // The inner set is disposed after it is attached, and the outer set is disposed on
            // every exit below.
            rotateParamSet.Dispose();
            rotateParamSet = null;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                param.Dispose();
                param = null;
                return false;
            }
            // The frame's result is returned after the outer set is disposed.
            bool result = frame.ExecuteSetAction(55610, param);

            param.Dispose();
            param = null;

            return result;
        }

        #endregion
    }

}
