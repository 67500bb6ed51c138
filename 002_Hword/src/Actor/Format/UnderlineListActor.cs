/*
 * Maps the chosen underline list item to an underline type in item 520. Item 0 gives 0 and any
 * other item n gives n + 1, so item 1 yields 2 and the value 1 never comes from this list.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using Talretec.Foundation.UI;



namespace Hword.Actor.Format
{
    /// <summary>
    /// 排版中下划线ListButton对应Actor
    /// </summary>
    internal class UnderlineListActor : HwordSelectEditableActor
    {

        #region 功能处理
        protected override TalretecParameterSetModule.TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            int underLineType = 0;
            if (itemIndex != 0)
            {
                underLineType = itemIndex + 1;
            }


            TalretecParameterSetModule.TalretecParameterSet theSet = new TalretecParameterSetModule.TalretecParameterSet(1);

            theSet.SetInt(520, 4, underLineType);

            return theSet;
        }
        #endregion

    }
}
