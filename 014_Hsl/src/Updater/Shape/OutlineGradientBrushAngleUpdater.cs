/*
 * Gives the gradient angle updater its outline brush set. On the text tab the set comes from the
 * text brush, and otherwise from the frame's property cache. The set is used only when it contains
 * item 0xA004; otherwise null is returned.
 */
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace Hsl.Updater.Shape
{
    /// <summary>
    /// 形状 - 轮廓 - 渐变填充 方向（角度）更新器-功能界面
    /// </summary>
    internal class OutlineGradientBrushAngleUpdater : GradientBrushAngleUpdater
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
            // A set without 0xA004 gives the same null result as having no set at all.
            if (!brushSet.ItemExist(0xA004))
            {
                brushSet = null;
                return null;
            }
            return brushSet;
        }
    }
}
