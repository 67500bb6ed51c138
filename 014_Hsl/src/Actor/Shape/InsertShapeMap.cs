/*
 * Maps shape-group names to group numbers 0 to 8, with the line group first, and computes flat
 * positions the same way as the change-shape map. A position is the sum of earlier group counts
 * plus the item index. The dictionary is built once and shared by every caller.
 */
using System.Collections.Generic;

namespace Hsl.Actor.Shape
{
    class InsertShapeMap
    {
        static Dictionary<string, int> shapeMap;

        static InsertShapeMap()
        {
            shapeMap = new Dictionary<string, int>();
            shapeMap.Add("IDC_LineShape", 0);
            shapeMap.Add("IDC_RectShape", 1);
            shapeMap.Add("IDC_BaseShape", 2);
            shapeMap.Add("IDC_BlockArrowShape", 3);
            shapeMap.Add("IDC_MathShape", 4);
            shapeMap.Add("IDC_FlowChartShape", 5);
            shapeMap.Add("IDC_StarShape", 6);
            shapeMap.Add("IDC_CalloutShape", 7);
            shapeMap.Add("IDC_ExecuteButtonShape", 8);
        }

        public static Dictionary<string, int> GetMap()
        {
            return shapeMap;
        }

        /// <summary>
        /// An out-of-range group gives -1 here but 0 from GetGroupStartPos. Example: group 2, item
        /// 5 gives 12 + 9 + 5 = 26.
        /// </summary>
        public static int GetMergedIndex(int groupIndex, int itemIndex)
        {
            if (groupIndex < 0 || groupIndex > 8)
            {
                return -1;
            }
            return GetGroupStartPos(groupIndex) + itemIndex;
        }


        public static int GetGroupStartPos(int groupIndex)
        {
            if (groupIndex < 0 || groupIndex >8)
            {
                return 0;
            }

            // Item counts per group, in group order. Only the counts before groupIndex are summed,
            // so group 2 starts at 12 + 9 = 21.
            int[] itemCount = new int[] { 12, 9, 50, 32, 6, 28, 20, 16, 12};
            int startpos = 0;
            for (int i = 0; i < groupIndex; i++)
            {
                startpos += itemCount[i];
            }
            return startpos;

        }
    }
}
