/*
 * Outline variant of the gradient brush updater. It reads the brush set from the property cache,
 * or from the text brush on the text tab, and requires item 0xA004. The constructor clears
 * isTextTab, so the property-cache path is taken unless the flag is set again later.
 */
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 形状 - 轮廓 - 渐变填充 更新器-功能界面
    /// </summary>
    internal class OutlineGradientBrushUpdater : GradientBrushUpdater
    {
        public OutlineGradientBrushUpdater()
        {
            isTextTab = false;
        }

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
            TalretecParameterSet brushSet = isTextTab ? helper.GetTextBrushSet(true) : frame.PropertyCache.GetBrushSet(true);
            if (brushSet == null)
            {
                return null;
            }
            // A set lacking 0xA004 is rejected and null is returned.
            if (!brushSet.ItemExist(0xA004))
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
