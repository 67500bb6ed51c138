/*
 * Sets the selected shape's width and height to a multiple of a base size when a button is
 * pressed, and applies the result through set action 55648 on the active frame. When the aspect
 * ratio is locked, the base is the nested current-size set; otherwise it is the current width and
 * height. Both dimensions are multiplied by the ratio field. Before executing, the sizes are
 * converted with ConvertTwipToEmu and checked against the Max of the width and height spins in the
 * object property workspace. Any missing piece or out-of-range value stops the run with false.
 */
namespace Hword.Actor.Shape
{
    /// <summary>
    /// 비율로 사이즈를 조절하는 액터
    /// </summary>
    internal class PictureSetOriginSizeActor : HwordFrameActor
    {
        #region Member Variable

        /// <summary>
        /// 비율
        /// </summary>
        protected float ratio = 1;

        #endregion

        #region Override Functions
        /// <summary>
        /// 액터를  실행할 경우 발생하는 이벤트
        /// </summary>
        /// <param name="args">런 이벤트 인자</param>
        /// <returns>실행 여부</returns>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // Only a Button sender runs the action.
            Talretec.Controls.Widgets.Button commandButton = args.Sender as Talretec.Controls.Widgets.Button;
            if (commandButton == null)
            {
                return false;
            }

            string caption = commandButton.Caption;
            float width = 0;
            float height = 0;

            float originWidth = 0;
            float originHeight = 0;

            //적용할려는 커맨드 파라메터 셋
            HwordAppModule.HwordUIHelper helper = HwordFrame.GetUIHelper();
            //모양 파라메터 셋 가져오기
            TalretecParameterSetModule.TalretecParameterSet shapeProperty = helper.GetParameterSet(HwordAppModule.ParameterType.PT_NODEPOS, -1, -1);
            // Stays 0 unless P_HO_HGT_LOCKASPECTRATIO exists; only the value 1 selects the nested
            // base size.
            int shapeSizeFlag = 0;
            //뷰영역 비율 적용 했는지 
            if (shapeProperty.ItemExist(HwordAppModule.ParameterId.P_HO_HGT_LOCKASPECTRATIO))
            {
                shapeSizeFlag = shapeProperty.GetUInt(HwordAppModule.ParameterId.P_HO_HGT_LOCKASPECTRATIO);
            }

            //원본 사이즈 계산
            if (shapeProperty.ItemExist(HwordAppModule.ParameterId.P_HO_HGT_CURSIZEHGT) == true &&
                shapeSizeFlag == 1)
            {
                // An item missing from the nested set leaves that dimension at 0. For example,
                // with ratio 1, a stored width of 3000 and no stored height give width 3000 and
                // height 0.
                TalretecParameterSetModule.TalretecParameterSet hgtSet = shapeProperty.GetItemSet(HwordAppModule.ParameterId.P_HO_HGT_CURSIZEHGT);
                if (hgtSet.ItemExist(HwordAppModule.ParameterId.P_HO_HGT_SIZEWIDTH) == true)
                {
                    originWidth = hgtSet.GetFloat(HwordAppModule.ParameterId.P_HO_HGT_SIZEWIDTH);
                }

                if (hgtSet.ItemExist(HwordAppModule.ParameterId.P_HO_HGT_SIZEHEIGHT) == true)
                {
                    originHeight = hgtSet.GetFloat(HwordAppModule.ParameterId.P_HO_HGT_SIZEHEIGHT);
                }
                width = originWidth * ratio;
                height = originHeight * ratio;
            }
            else
            {
                // Unlocked: the current sizes are scaled, so width 2000 with ratio 1 stays 2000; a
                // missing item stays 0.
                if (shapeProperty.ItemExist(HwordAppModule.ParameterId.P_HO_WDTH_SIZEWIDTH))
                {
                    width = shapeProperty.GetFloat(HwordAppModule.ParameterId.P_HO_WDTH_SIZEWIDTH);
                }

                if (shapeProperty.ItemExist(HwordAppModule.ParameterId.P_HO_WDTH_SIZEHEIGHT))
                {
                    height = shapeProperty.GetFloat(HwordAppModule.ParameterId.P_HO_WDTH_SIZEHEIGHT);
                }
                width *= ratio;
                height *= ratio;
            }

            // The sizes are computed before these lookups, so a missing frame, workspace, property
            // panel or spin discards them and returns false.
            HwordFrame activeFrame = HwordFrameManager.Instance.ActiveFrame;
            if (activeFrame == null)
            {
                return false;
            }

            Talretec.Controls.Views.FrameWindow frameWindow = activeFrame.FrameWindow;
            if (frameWindow == null || frameWindow.WorkspaceManager == null)
            {
                return false;
            }

            //객체 속성창
            Talretec.Controls.Views.WorkspaceItem objectWorkspaceItem = frameWindow.WorkspaceManager.Find("IDC_WORKSPACE_ObjectPropertyDlg", false) as Talretec.Controls.Views.WorkspaceItem;
            if (objectWorkspaceItem == null)
            {
                return false;
            }

            //너비
            Talretec.Controls.Widgets.Spin widthSpin = objectWorkspaceItem.Find("IDC_ShapeAbsoluteWidthSpin", true) as Talretec.Controls.Widgets.Spin;
            if (widthSpin == null)
            {
                return false;
            }

            //높이
            Talretec.Controls.Widgets.Spin heightSpin = objectWorkspaceItem.Find("IDC_ShapeAbsoluteHeightSpin", true) as Talretec.Controls.Widgets.Spin;
            if (heightSpin == null)
            {
                return false;
            }
            // The computed sizes are treated as twips and converted, because the spin limits are
            // compared in the unit ConvertTwipToEmu returns.
            float emuWidth = Util.HwordUnitConverter.ConvertTwipToEmu(width);
            float emuHeight = Util.HwordUnitConverter.ConvertTwipToEmu(height);
            // If either dimension exceeds its spin's Max, nothing is applied.
            if (emuWidth > widthSpin.Max || emuHeight > heightSpin.Max)
            {
                return false;
            }

            // 커맨드 파라미터 셋
            TalretecParameterSetModule.TalretecParameterSet paramSet = new TalretecParameterSetModule.TalretecParameterSet((int)HwordDefine.HwordVariantDef.EHwordElementType.HwordNodeProp);
            // 너비 / 높이
            paramSet.SetFloat(525, HwordDefine.HwordVariantDef.EHwordParameterType.PrmUnit_Name, width);
            // Items 525 and 530 carry the width and height in a node-property set.
            paramSet.SetFloat(530, HwordDefine.HwordVariantDef.EHwordParameterType.PrmUnit_Name, height);
            bool result = activeFrame.ExecuteSetAction(55648, paramSet);
            // The set is disposed after execution, and the action's result is returned.
            paramSet.Dispose();
            paramSet = null;

            return result;
        }

        #endregion
    }
}
