/*
 * Feeds a selection control for how text wraps around the selected object. OnGetSelectedIndex
 * returns item 538 of the system parameter set directly as the index, or -1 when it is absent.
 * OnIsEnabled allows the control only when item 537, read as a WrapType, is SQUARE, TIGHT or
 * THROUGH.
 */
namespace Hword.Updater.Shape
{
    using Talretec.Controls;
    using Talretec.Controls.Views;
    using TalretecParameterSetModule;
    using HwordAppModule;
    using HwordDefine;
    using Talretec.Controls.Widgets;

    /// <summary>
    /// 개체 글 배치 Updater 입니다.
    /// </summary>
    class WrappingTextUpdater : HwordSelectEditableUpdater
    {
        /// <summary>
        /// 선택된 글 배치 인덱스를 반환합니다.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HwordUIHelper helper = HwordFrame.GetUIHelper();

            TalretecParameterSet set = helper.GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1);

            int result = -1;
            if (set.ItemExist(538))
            {
                // The stored integer is used as the index with no mapping, so the list order must
                // match the stored values.
                result = set.GetInt(538);
            }

            set.Dispose();
            set = null;

            return result;
        }

        /// <summary>
        /// 활성화 여부를 반환합니다.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            bool isEnabled = false;

            HwordUIHelper helper = HwordFrame.GetUIHelper();
            TalretecParameterSet set = helper.GetParameterSet(ParameterType.PARAMETER_TYPE_SYSTEM, -1, -1);

            int type = (int)set.GetUInt(537);
            HwordCoreDef.WrapType wrapType = (HwordCoreDef.WrapType)type;
            // Any other value of item 537, such as TOP_AND_BOTTOM, disables the control.
            if ((wrapType == HwordCoreDef.WrapType.WRAP_TYPE_SQUARE) || (wrapType == HwordCoreDef.WrapType.WRAP_TYPE_TIGHT) ||
                (wrapType == HwordCoreDef.WrapType.WRAP_TYPE_THROUGH))
            {
                isEnabled = true;
            }
            else
            {
                isEnabled = false;
            }

            set.Dispose();
            set = null;

            return isEnabled;
        }
    }
}
