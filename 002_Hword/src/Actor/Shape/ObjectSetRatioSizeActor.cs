/*
 * Resizes the selected shape to a preset percentage chosen in a combo box and applies it to the
 * active frame through set action 55648. OnRun converts the combo index to a percentage and reads
 * the shape's properties through the UI helper. When the aspect ratio is locked, it shifts the
 * width percentage by the same amount as the height; otherwise it scales width and height
 * independently. The built parameter set is executed and then disposed, and the frame's result is
 * returned.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using HwordDefine;
using TalretecParameterSetModule;
using static HwordDefine.HwordVariantDef;

namespace Hword.Actor.Shape
{
    /// <summary>
    /// 비율에 따른 크기 설정 액터
    /// </summary>
    internal class ObjectSetRatioSizeActor : HwordFrameActor
    {
        #region Constructor

        /// <summary>
        /// 생성자
        /// </summary>
        public ObjectSetRatioSizeActor() { }

        #endregion

        #region Override Functions        

        /// <summary>
        /// 액터를  실행할 경우 발생하는 이벤트
        /// </summary>
        /// <param name="args">런 이벤트 인자</param>
        /// <returns>실행 여부</returns>
        protected override bool OnRun(RunEventArgs args)
        {
            // Only a Combo sender is handled; any other sender, or no active frame, returns false
            // and changes nothing.
            Combo commandCombo = args.Sender as Combo;
            if (commandCombo == null)
            {
                return false;
            }

            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }
            // Index to percentage: 0→50, 1→75, 2→100, 3→150, 4→200; -1 or any other index falls
            // back to 100.
            int value = 100;
            int index = commandCombo.SelectedIndex;
            switch (index)
            {
                case 0:     // 50%
                    value = 50;
                    break;
                case 1:     // 75%
                    value = 75;
                    break;
                case 2:     // 100%
                    value = 100;
                    break;
                case 3:     // 150%
                    value = 150;
                    break;
                case 4:     // 200%
                    value = 200;
                    break;
                default:
                    value = 100;
                    break;
            }

            //적용할려는 커맨드 파라메터 셋
            HwordAppModule.HwordUIHelper helper = HwordFrame.GetUIHelper();
            //모양 파라메터 셋 가져오기
            TalretecParameterSetModule.TalretecParameterSet shapeProperty = helper.GetParameterSet(ParameterType.PT_NODEPOS, -1, -1);
            // The ratio counts as locked only when P_HO_HGT_LOCKASPECTRATIO is present and exactly
            // 1.
            bool shapeLockRatio = false;
            if (shapeProperty.ItemExist(ParameterId.P_HO_HGT_LOCKASPECTRATIO) == true)
            {
                //모양 파라메터 셋에 비율 제한이 있는지 검사
                int shapeLockRatioUI = shapeProperty.GetUInt(ParameterId.P_HO_HGT_LOCKASPECTRATIO);
                shapeLockRatio = (shapeLockRatioUI == 1) ? true : false;
            }
            TalretecParameterSet commandParamSet = new TalretecParameterSet(SetId);

            bool shapeHaveHgt = shapeProperty.ItemExist(ParameterId.P_HO_HGT_CURSIZEHGT);
            // The locked path also requires the nested current-size set P_HO_HGT_CURSIZEHGT; if
            // that set is absent, the unlocked scaling is used.
            if (shapeLockRatio == true && shapeHaveHgt == true)
            {
                TalretecParameterSet hgtSet = shapeProperty.GetItemSet(ParameterId.P_HO_HGT_CURSIZEHGT);
                if (hgtSet == null)
                {
                    // The combo selection is cleared, and nothing is executed.
                    commandCombo.SelectedIndex = -1;
                    return false;
                }
                // Without a stored height the set stays empty, but the action below is still
                // executed with it.
                if (hgtSet.ItemExist(HwordAppModule.ParameterId.P_HO_HGT_SIZEHEIGHT) == true)
                {
                    float originHeight = hgtSet.GetFloat(HwordAppModule.ParameterId.P_HO_HGT_SIZEHEIGHT);

                    float width = shapeProperty.GetFloat(ParameterId.P_HO_WDTH_SIZEWIDTH);
                    float height = shapeProperty.GetFloat(ParameterId.P_HO_WDTH_SIZEHEIGHT);
                    float originWidth = hgtSet.GetFloat(ParameterId.P_HO_HGT_SIZEWIDTH);
                    float ratioWidth = width * 100 / originWidth;
                    float ratioRheight = height * 100 / originHeight;
                    // Width and height percentages shift by the same amount. For example, width
                    // 2000 over stored 1000 is 200, and height 1500 over stored 1000 is 150.
                    // Choosing 75 gives 200 + (75 - 150) = 125, so the width becomes 1250 and the
                    // height 750.
                    float resultRatioWidth = ratioWidth + (value - ratioRheight);
                    originWidth = originWidth * resultRatioWidth * 0.01f;
                    commandParamSet.SetFloat(ParameterId.P_HO_WDTH_SIZEWIDTH, EHwordParameterType.PrmUnit_Name, originWidth);
                    originHeight = originHeight * value * 0.01f;
                    commandParamSet.SetFloat(ParameterId.P_HO_WDTH_SIZEHEIGHT, EHwordParameterType.PrmUnit_Name, originHeight);
                }
            }
            else
            {
                // Unlocked: each dimension that is present is scaled on its own, so width 2000 at
                // 150 becomes 3000, and a missing item is left out of the set.
                if (shapeProperty.ItemExist(ParameterId.P_HO_WDTH_SIZEWIDTH) == true)
                {
                    float width = shapeProperty.GetFloat(ParameterId.P_HO_WDTH_SIZEWIDTH);
                    width = width * value * 0.01f;
                    commandParamSet.SetFloat(ParameterId.P_HO_WDTH_SIZEWIDTH, EHwordParameterType.PrmUnit_Name, width);
                }

                if (shapeProperty.ItemExist(ParameterId.P_HO_WDTH_SIZEHEIGHT) == true)
                {
                    float height = shapeProperty.GetFloat(ParameterId.P_HO_WDTH_SIZEHEIGHT);
                    height = height * value * 0.01f;
                    commandParamSet.SetFloat(ParameterId.P_HO_WDTH_SIZEHEIGHT, EHwordParameterType.PrmUnit_Name, height);
                }
            }

            // 커맨드 실행
            bool result = activeFrame.ExecuteSetAction(55648, commandParamSet);
            // The set is disposed after the action runs, and the returned bool is the frame's
            // result.
            commandParamSet.Dispose();
            commandParamSet = null;

            return result;
        }

        #endregion
    }
}
