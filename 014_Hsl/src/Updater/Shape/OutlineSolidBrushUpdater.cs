/*
 * Outline variant of the solid brush updater. It supplies the brush set from the text brush on the
 * text tab, or from the frame's property cache otherwise. The set is accepted only when it
 * contains item 0xA003, and the recent brush is recorded through the UI helper with the true flag.
 */
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 形状 - 轮廓 - 纯色填充 更新器-功能界面
    /// </summary>
    internal class OutlineSolidBrushUpdater : SolidBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }
            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                return null;
            }

            TalretecParameterSet brushSet = null;

            if (isTextTab)
            {
                brushSet = helper.GetTextBrushSet(true);

            }
            else
            {
                brushSet = frame.PropertyCache.GetBrushSet(true);
            }

            if (brushSet == null)
            {
                return null;
            }
            // A set lacking 0xA003 is rejected and null is returned, the same as when no set is
            // available.
            if (!brushSet.ItemExist(0xA003))
            {
                brushSet = null;
                return null;
            }
            return brushSet;
        }

        protected override void SetRecentBrush(TalretecParameterSet brushSet)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            var helper = frame.GetUIHelper();
            if (helper == null)
            {
                return;
            }
            // Only the text-tab path passes the set to the helper. Otherwise the helper overload
            // taking just true is called and the argument is not used.
            if (isTextTab)
            {
                helper.SetRecentBrush(brushSet, true);
                // Clearing the parameter affects only this method's copy of the reference.
                brushSet = null;
            }
            else
            {
                helper.SetRecentBrush(true);
            }
        }
    }
}
