/*
 * Turns the axis-type row chosen in the category or date combo into a format code. The code is
 * written with SetInt under 0xA002 of top3Set for group 0, or under 0xA00E of dateSet for group 1,
 * inside a set with SetId that is returned.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using HwordApp;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    class AxisTypesActor : HwordSelectEditableActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            switch (id)
            {
                case "IDC_CategoryAxisTypes":
                    return 0;
                case "IDC_DateAxisTypes":
                    return 1;
                default:
                    return -1;
            }
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // -1 returns null before any code is chosen.
            if (itemIndex == -1)
            {
                return null;
            }

            // Codes run one above the row: row 0 gives 1, row 1 gives 2 and row 2 gives 3. Any
            // later row keeps the default 1.
            int formatCode = 1;
            if (itemIndex == 0)
            {
                formatCode = 1;  // 分类
            }
            else if (itemIndex == 1)
            {
                formatCode = 2;  // 文本
            }
            else if (itemIndex == 2)
            {
                formatCode = 3;    // 日期型
            }

            TalretecParameterSet chartSet = new TalretecParameterSet(SetId);
            // Other group values, including -1, return chartSet with no child set.
            if (groupIndex == 0)
            {
                TalretecParameterSet top3Set = new TalretecParameterSet(0xA007);
                top3Set.SetInt(0xA002, 9, formatCode);
                chartSet.SetItemSet(0xA007, top3Set);
                top3Set.Dispose();
                top3Set = null;
            }
            else if (groupIndex == 1)
            {
                TalretecParameterSet dateSet = new TalretecParameterSet(0xA008);
                dateSet.SetInt(0xA00E, 9, formatCode);
                chartSet.SetItemSet(0xA008, dateSet);
                dateSet.Dispose();
                dateSet = null;
            }

            return chartSet;
        }
    }
}
