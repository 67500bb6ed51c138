/*
 * Checkable updater that shows checked unless the relevant brush set holds a nonzero value under
 * key 40962. The set comes from the frame's property cache, or from the UI helper's text brush set
 * when isTextTab is set.
 */
using Hsl.Define;
using HslAppModule;

using TalretecParameterSetModule;
namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 设置形状无轮廓
    /// </summary>
    class OutlineEmptyUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// False unless assigned; when true, the helper's text brush set is used instead of the
        /// frame's property cache.
        /// </summary>
        protected bool isTextTab;//文本属性tab

        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            TalretecParameterSet set = null;
            if (isTextTab)
            {
                set = uiHelper.GetTextBrushSet(true);
            }
            else
            {
                set = frame.PropertyCache.GetBrushSet(true);
            }

            // A missing set reads as checked, whereas a missing frame or helper reads as
            // unchecked.
            if (set == null)
            {
                return true;
            }

            // Example: a missing key or a value of 0 gives checked; any nonzero value gives
            // unchecked.
            if (set.ItemExist(40962) &&
                                set.GetInt(40962) != 0)
            {
                return false;
            }
            return true;
        }
    }
}
