/*
 * Maps a radio choice of column shape to a shape index and returns it to the caller for execution.
 * The index travels in a 40969 set nested in the SetId set.
 */
using Talretec.Controls;
using Talretec.Foundation;
using TalretecParameterSetModule;

namespace Hword.Actor.Chart
{
    /// <summary>
    /// 图形形状
    /// </summary>
    internal class ColumnShapeRadioActor : HwordSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            // Item 0 gives 0, item 1 gives 4, item 2 gives 3 and item 3 gives 1; any other index
            // falls back to 0. For example, picking the third radio sends 3.
            int nSelectIndex = 0; // 长方形

            if (itemIndex == 0)
            {
                nSelectIndex = 0;
            }
            else if (itemIndex == 1)
            {
                nSelectIndex = 4;
            }
            else if (itemIndex == 2)
            {
                nSelectIndex = 3;
            }
            else if (itemIndex == 3)
            {
                nSelectIndex = 1;
            }

            TalretecParameterSet set = new TalretecParameterSet(this.SetId);
            TalretecParameterSet chartBarSet = new TalretecParameterSet(40969);
            chartBarSet.SetInt(40971, 9, nSelectIndex);
            set.SetItemSet(40969, chartBarSet);
            chartBarSet.Dispose();
            chartBarSet = null;

            return set;
        }
    }
}
