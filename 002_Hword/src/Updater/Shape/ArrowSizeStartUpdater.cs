/*
 * Supplies start-side arrow size values to the inherited ArrowSizeUpdater logic. GetArrowWidth
 * returns item 565 and GetArrowLength returns item 564 of the given parameter set, each as -1 when
 * the item is absent. The end-side counterpart reads items 567 and 566 instead.
 */
namespace Hword.Updater.Shape
{
    using Talretec.Controls.Widgets;
    using TalretecParameterSetModule;
    using TalretecOfficeModule;
    using HwordAppModule;

    /// <summary>
    /// 앞부분 화살표 Updater 입니다.
    /// </summary>
    class ArrowSizeStartUpdater : ArrowSizeUpdater
    {
        #region Property

        /// <summary>
        /// 화살표 너비를 반환합니다.
        /// </summary>
        /// <param name="set">파라미터셋</param>
        protected override int GetArrowWidth(TalretecParameterSet set)
        {
            if (set.ItemExist(565))
            {
                return set.GetUInt(565);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 화살표 길이를 반환합니다.
        /// </summary>
        /// <param name="set">파라미터셋</param>
        protected override int GetArrowLength(TalretecParameterSet set)
        {
            if (set.ItemExist(564))
            {
                return set.GetUInt(564);
            }
            else
            {
                return -1;
            }
        }
        #endregion
    }
}
