namespace Hword.Updater.Shape
{
    using Talretec.Controls.Widgets;
    using TalretecParameterSetModule;
    using TalretecOfficeModule;
    using HwordAppModule;

    /// <summary>
    /// 뒷부분 화살표 크기 Updater 입니다.
    /// </summary>
    class ArrowSizeEndUpdater : ArrowSizeUpdater
    {
        #region Property
        /// <summary>
        /// 화살표 너비를 반환합니다.
        /// </summary>
        /// <param name="set">파라미터셋</param>
        protected override int GetArrowWidth(TalretecParameterSet set)
        {
            // Item 567 holds the width of the end arrow. When it is absent, -1 tells the base
            // class there is no value.
            if (set.ItemExist(567))
            {
                return set.GetUInt(567);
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
            // Item 566 holds the length of the end arrow. It returns -1 when the item is absent,
            // the same as the start arrow getters.
            if (set.ItemExist(566))
            {
                return set.GetUInt(566);
            }
            else
            {
                return -1;
            }
        }
        #endregion
    }
}
