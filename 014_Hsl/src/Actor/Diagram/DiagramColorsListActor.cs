/*
 * Maps each of the six diagram color list widgets to a group index and builds a 12289 set holding
 * that group and the chosen item.
 */
using TalretecParameterSetModule;

namespace Hsl.Actor.Diagram
{
    // 다이어그램 색 목록 액터 입니다.
    class DiagramColorsListActor : HslSelectEditableActor
    {
        /// <summary>
        /// IDC_DiagramColorsList0 through IDC_DiagramColorsList5 give 0 to 5. Any other id gives
        /// -1, which OnGetParameterSet turns into null.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if ("IDC_DiagramColorsList0" == id)
                return 0;
            else if ("IDC_DiagramColorsList1" == id)
                return 1;
            else if ("IDC_DiagramColorsList2" == id)
                return 2;
            else if ("IDC_DiagramColorsList3" == id)
                return 3;
            else if ("IDC_DiagramColorsList4" == id)
                return 4;
            else if ("IDC_DiagramColorsList5" == id)
                return 5;
            return -1;
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // If either index is -1, no set is built. For example, group 2 and item 3 store 2
            // under key 28672 and 3 under key 28673.
            if (groupIndex == -1 || itemIndex == -1)
                return null;

            var param = new TalretecParameterSet(12289);
            param.SetUInt(28672, 8, groupIndex);
            param.SetUInt(28673, 8, itemIndex);
            return param;
        }
    }
}
