/*
 * Maps the COLUMN_SHAPE value in the current frame's chart parameter set to the selected index of
 * a four-option shape selector. It returns -1 when the frame, the UI helper or the set is missing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HslAppModule;
using TalretecParameterSetModule;

/*막대 도형 옵션*/
namespace Hsl.Updater.Chart
{
    class ColumnShapeRadioUpdater : HslSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame is null)
                return -1;

            HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper is null)
                return -1;

            TalretecParameterSet paramSet = uiHelper.GetChartSet(ParameterType.PMT_ChartSet);
            if (paramSet is null)
                return -1;

            // A set without COLUMN_SHAPE leaves shape at 0, which is then matched against the enum
            // members like any stored value.
            int shape = 0;
            if (paramSet.ItemExist((uint)AddINParameter.COLUMN_SHAPE))
            {
                shape = paramSet.GetInt((uint)AddINParameter.COLUMN_SHAPE);
            }

            paramSet.Dispose();
            paramSet = null;

            // Horizontal shapes share the index of their upright form: Cylinder and HorzCylinder
            // both give 1, and Cone and HorzCone both give 3. A value that matches none of the
            // listed members stays at -1.
            int index = -1;
            if (shape == (int)ColumnShapeType.Block) // 블록
            {
                // 0번 인덱스 => 없음
                index = 0;
            }
            else if (shape == (int)ColumnShapeType.Cylinder || shape == (int)ColumnShapeType.HorzCylinder) // 원통 , 수평 원통형
            {
                // 1번 인덱스 => 원통
                index = 1;
            }
            else if (shape == (int)ColumnShapeType.Pyramid) // 피라미드
            {
                // 2번 인덱스 => 피라미드
                index = 2;
            }
            else if (shape == (int)ColumnShapeType.Cone || shape == (int)ColumnShapeType.HorzCone) // 원뿔, 수평 원뿔형
            {
                // 3번 인덱스 => 원뿔
                index = 3;
            }

            return index;
        }
    }
}
