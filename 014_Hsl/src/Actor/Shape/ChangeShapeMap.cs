/*
 * Maps shape-group names to group numbers 0 to 7 and turns a group and item pair into one flat
 * position. The position is the item index plus the item counts of all earlier groups. The
 * dictionary is built once by the static constructor and shared by every caller.
 */
using System.Collections.Generic;

namespace Hsl.Actor.Shape
{
    class ChangeShapeMap
    {
        static Dictionary<string, int> shapeMap;

        static ChangeShapeMap()
        {
            shapeMap = new Dictionary<string, int>();
            shapeMap.Add("IDC_RectShape", 0);
            shapeMap.Add("IDC_BaseShape", 1);
            shapeMap.Add("IDC_BlockArrowShape", 2);
            shapeMap.Add("IDC_MathShape", 3);
            shapeMap.Add("IDC_FlowChartShape", 4);
            shapeMap.Add("IDC_StarShape", 5);
            shapeMap.Add("IDC_CalloutShape", 6);
            shapeMap.Add("IDC_ExecuteButtonShape", 7);
        }

        /// <summary>
        /// Returns the shared dictionary itself, so any change a caller makes to it is seen by
        /// every later caller.
        /// </summary>
        public static Dictionary<string, int> GetMap()
        {
            return shapeMap;
        }

        /// <summary>
        /// An out-of-range group gives -1 here but 0 from GetGroupStartPos, and itemIndex is added
        /// unchecked. Example: group 3, item 2 gives 89 + 2 = 91.
        /// </summary>
        public static int GetMergedIndex(int groupIndex, int itemIndex)
        {
            if (groupIndex < 0 || groupIndex > 7)
            {
                return -1;
            }
            return GetGroupStartPos(groupIndex) + itemIndex;
        }


        public static int GetGroupStartPos(int groupIndex)
        {
            if (groupIndex < 0 || groupIndex >7)
            {
                return 0;
            }

            // Item counts per group, in group order. Group 3 starts at 9 + 48 + 32 = 89.
            int[] itemCount = new int[] { 9, 48, 32, 6, 28, 20, 16, 12 };
            int startpos = 0;
            for (int i = 0; i < groupIndex; i++)
            {
                startpos += itemCount[i];
            }
            return startpos;

        }
    }
}
