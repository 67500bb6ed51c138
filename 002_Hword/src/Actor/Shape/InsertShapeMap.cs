/*
 * Maps gallery widget ids to shape groups 0 to 8. For each group it also gives the offset into one
 * flat run of shape items, which the insert actors add to a base action id.
 */
using System.Collections.Generic;

namespace Hword.Actor.Shape
{
    class InsertShapeMap
    {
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

        static Dictionary<string, int> shapeMap;

        public static Dictionary<string, int> GetMap()
        {
            return shapeMap;
        }

        /// <summary>
        /// Sums the item counts of all groups before groupIndex; an out-of-range group returns 0,
        /// the same as group 0. Example: group 2 gives 12 + 9 = 21, and group 8 gives 179.
        /// </summary>
        public static int GetGroupStartPos(int groupIndex)
        {
            if (0 > groupIndex || groupIndex > 8)
            {
                return 0;
            }

            int[] count = new int[9] { 12, 9, 50, 32, 6, 28, 20, 16, 12 };
            int amount = 0;
            for (int i = 0; i < groupIndex; ++i)
            {
                amount += count[i];
            }
            return amount;
        }
    }
}
