/*
 * Turns a check box into the P_HO_BOX_WORDWRAP setting of a text box. The value goes into a
 * text-box parameter set, which is nested under P_HO_BOX_ALL in a node-property set and applied to
 * the active frame with set action 55610.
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
    /// 글상자안에서 글자 감싸기 사용액터
    /// </summary>
    internal class WrapTextInShapeActor : HwordFrameActor
    {
        #region Override(HwordFrameActor)

        /// <summary>
        /// 액터를 실행할 경우 발생하는 이벤트
        /// </summary>
        /// <param name="args">런 이벤트 인자</param>
        /// <returns>실행 여부</returns>
        protected override bool OnRun(RunEventArgs args)
        {
            // Any sender that is not ITalretecCheckable returns false.
            if (!(args.Sender is ITalretecCheckable wordCommand))
            {
                return false;
            }

            TalretecParameterSet wrapParamSet = new TalretecParameterSet((int)EHwordElementType.HwordTextBox);

            bool? IsChecked = wordCommand.IsChecked;
            // Checked writes 0 and unchecked writes 2; these raw values are used here instead of
            // the EHwordRunState values that the sibling check box actors send.
            if(IsChecked.Value)
            {
                wrapParamSet.SetInt(P_HO_BOX_WORDWRAP, EHwordParameterType.PrmNU_CheckBox_Sel, 0);
            }
            else
            {
                wrapParamSet.SetInt(P_HO_BOX_WORDWRAP, EHwordParameterType.PrmNU_CheckBox_Sel, 2);
            }
            
            TalretecParameterSet param = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);
            param.SetItemSet(P_HO_BOX_ALL, wrapParamSet);
            // The inner set is released once it is attached to the outer set.
            wrapParamSet.Dispose();
            wrapParamSet = null;

            // Without an active frame, the outer set is disposed and false is returned; otherwise
            // the frame's result is returned after disposal.
            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                param.Dispose();
                param = null;
                return false;
            }
            bool result = frame.ExecuteSetAction(55610, param);

            param.Dispose();
            param = null;

            return result;
        }

        #endregion
    }

}
