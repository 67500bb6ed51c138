/*
 * Applies a percentage entered in the height-ratio control to the selected shape's size. OnRun
 * refuses command types that CommandTypeUtil.IsPrevious reports and hands every other command to
 * the base actor. OnGetParameterSet reads the shape's current properties through the UI helper and
 * checks whether the aspect ratio is locked. It then builds a parameter set with a new height and,
 * for a locked shape with relative size, a new width. When the needed items are absent, the
 * returned set is empty.
 */
namespace Hword.Actor.Shape
{

    /// <summary>
    /// 객체 속성의 높이 비율을 실행하기 위한 액터
    /// </summary>
    internal class ObjectHeightRatioActor : HwordNumberEditableActor
    {

        #region Override Functions

        /// <summary>
        /// 액터를 실행할 경우 발생하는 이벤트
        /// </summary>
        /// <param name="args">런 이벤트 인자</param>
        /// <returns>실행 여부</returns>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // Such commands return false before any parameter set is built.
            if (Talretec.Controls.CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }
            return base.OnRun(args);
        }

        /// <summary>
        ///  액터에서 사용할 파라메터 셋을 생성하여 가져온다
        /// </summary>
        /// <param name="value">입력된 값</param>
        /// <returns>파라메터 셋</returns>
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(double value)
        {
            // The input is a percentage: 100 keeps the height and 50 halves it.
            float input = (float)value;
            //적용할려는 커맨드 파라메터 셋
            HwordAppModule.HwordUIHelper helper = HwordFrame.GetUIHelper();
            //모양 파라메터 셋 가져오기
            TalretecParameterSetModule.TalretecParameterSet shapeProperty = helper.GetParameterSet(HwordAppModule.ParameterType.PT_NODEPOS, -1, -1);
            // The ratio counts as locked only when P_HO_HGT_LOCKASPECTRATIO exists and equals
            // exactly 1; a missing item or any other value means unlocked.
            bool shapeLockRatio = false;
            TalretecParameterSetModule.TalretecParameterSet resultParameterSet = new TalretecParameterSetModule.TalretecParameterSet(SetId);
            if (shapeProperty.ItemExist(HwordAppModule.ParameterId.P_HO_HGT_LOCKASPECTRATIO))
            {
                //모양 파라메터 셋에 비율 제한이 있는지 검사
                int shapeLockRatioUI = shapeProperty.GetUInt(HwordAppModule.ParameterId.P_HO_HGT_LOCKASPECTRATIO);
                shapeLockRatio = (shapeLockRatioUI == 1) ? true : false;
            }
            bool shapeHaveHgt = shapeProperty.ItemExist(HwordAppModule.ParameterId.P_HO_HGT_CURSIZEHGT);
            // The locked path needs the nested current-size set as well; without it the unlocked
            // branch below is taken instead.
            if (shapeLockRatio == true && shapeHaveHgt == true)
            {
                TalretecParameterSetModule.TalretecParameterSet hgtSet = shapeProperty.GetItemSet(HwordAppModule.ParameterId.P_HO_HGT_CURSIZEHGT);
                if (hgtSet == null)
                {
                    // An empty set is returned, so nothing is resized.
                    return resultParameterSet;
                }
                if (hgtSet.ItemExist(HwordAppModule.ParameterId.P_HO_HGT_SIZEHEIGHT) == true)
                {

                    // Width is rescaled only when P_HO_HGT_SIZERELATIVE is 1; otherwise only the
                    // height changes, even though the ratio is locked.
                    bool isSizeRelative = (shapeProperty.GetInt(HwordAppModule.ParameterId.P_HO_HGT_SIZERELATIVE) == 1) ? true : false;
                    float originHeight = hgtSet.GetFloat(HwordAppModule.ParameterId.P_HO_HGT_SIZEHEIGHT);
                    if (isSizeRelative)
                    {
                        float originWidth = shapeProperty.GetFloat(HwordAppModule.ParameterId.P_HO_WDTH_SIZEWIDTH);
                        float originRheight = shapeProperty.GetFloat(HwordAppModule.ParameterId.P_HO_WDTH_SIZEHEIGHT);
                        float width = hgtSet.GetFloat(HwordAppModule.ParameterId.P_HO_HGT_SIZEWIDTH);
                        float ratioWidth = originWidth * 100 / width;
                        float ratioRheight = originRheight * 100 / originHeight;
                        // The width percentage moves by the same number of points as the height.
                        // For example, current width 2000 over stored 1000 is 200, and current
                        // height 1500 over stored 1000 is 150. Input 120 gives 200 + (120 - 150) =
                        // 170, so the width becomes 1000 × 1.7 = 1700 and the height becomes 1000
                        // × 1.2 = 1200.
                        float resultRatioWidth = ratioWidth + (input - ratioRheight);
                        width = width * resultRatioWidth * 0.01f;
                        resultParameterSet.SetFloat(HwordAppModule.ParameterId.P_HO_WDTH_SIZEWIDTH, HwordDefine.HwordVariantDef.EHwordParameterType.PrmUnit_Name, width);
                    }
                    // The new height scales the nested set's stored height, not the current
                    // P_HO_WDTH_SIZEHEIGHT.
                    originHeight = originHeight * input * 0.01f;
                    resultParameterSet.SetFloat(HwordAppModule.ParameterId.P_HO_WDTH_SIZEHEIGHT, HwordDefine.HwordVariantDef.EHwordParameterType.PrmUnit_Name, originHeight);
                }

            }
            else if (shapeProperty.ItemExist(HwordAppModule.ParameterId.P_HO_WDTH_SIZEHEIGHT) == true)
            {
                // Unlocked: the current height is scaled directly, so 1500 at 80 gives 1200, and
                // no width is written.
                float originHeight = shapeProperty.GetFloat(HwordAppModule.ParameterId.P_HO_WDTH_SIZEHEIGHT);
                originHeight = originHeight * input * 0.01f;
                resultParameterSet.SetFloat(HwordAppModule.ParameterId.P_HO_WDTH_SIZEHEIGHT, HwordDefine.HwordVariantDef.EHwordParameterType.PrmUnit_Name, originHeight);

            }

            return resultParameterSet;
        }

        #endregion
    }

}
