/*
 * Sends the text direction chosen in a select control to the active frame. The selected index is
 * remapped and stored as P_HO_BOX_TXTDIRECTION in a text-box parameter set. That set is nested
 * under P_HO_BOX_ALL in a node-property set and applied with set action 55610.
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
    /// 글상자 세로 쓰기 방향 액터
    /// </summary>
    internal class ShapeTextDirectionActor : HwordFrameActor
    {
        #region Override(HwordFrameActor)

        /// <summary>
        /// 액터를 실행할 경우 발생하는 이벤트
        /// </summary>
        /// <param name="args">런 이벤트 인자</param>
        /// <returns>실행 여부</returns>
        protected override bool OnRun(RunEventArgs args)
        {
            // Only an ITalretecSelectEditable sender is handled; any other sender returns false.
            if (!(args.Sender is ITalretecSelectEditable commandSelectbox))
            {
                return false;
            }
            TalretecParameterSet directionParamSet = new TalretecParameterSet((int)EHwordElementType.HwordTextBox);
            int selectedIndex = commandSelectbox.SelectedIndex;
            // The control's order differs from the stored values: 0 stays 0, 1→4, 2→1, 3→2 and
            // 4→3. Any other index, such as -1, passes through unchanged.
            switch (selectedIndex)
            {
                case 1:
                    selectedIndex = 4;
                    break;
                case 2:
                    selectedIndex = 1;
                    break;
                case 3:
                    selectedIndex = 2;
                    break;
                case 4:
                    selectedIndex = 3;
                    break;
            }
            directionParamSet.SetInt(P_HO_BOX_TXTDIRECTION, EHwordParameterType.PrmComboBox_Sel, selectedIndex);

            TalretecParameterSet param = new TalretecParameterSet((int)EHwordElementType.HwordNodeProp);
            param.SetItemSet(P_HO_BOX_ALL, directionParamSet);
            // The inner set is released right after it is attached to the outer one.
            directionParamSet.Dispose();
            directionParamSet = null;

            HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
            if (frame == null)
            {
                param.Dispose();
                param = null;
                return false;
            }
            frame.ExecuteSetAction(55610, param);

            // The outer set is disposed both on the no-frame path above and here after execution.
            param.Dispose();
            param = null;

            return true;
        }

        #endregion
    }

}
