/*
 * Decides whether the automatic underline-colour option shows as checked. It reads the underline
 * parameter set from the active frame's UI helper and reports checked exactly when converting that
 * set with ParameterSetUtil.ToColorInfo gives null.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hword.Util;
using HwordAppModule;
using TalretecParameterSetModule;

namespace Hword.Updater.Format
{
  /// <summary>
  /// 下划线颜色自动的 Updater
  /// </summary>
	class UnderlineColorAutoUpdater : HwordCheckableUpdater
	{
    /// <summary>
    /// 取得当前选项是否被选择
    /// </summary>
    /// <returns>返回是否被选择</returns>
    protected override bool OnIsChecked()
    {
      HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

      if (frame == null)
      {
        return false;
      }

      HwordUIHelper hwordUIHelper = frame.FrameProxy.GetUIHelper();

      if (hwordUIHelper == null)
      {
        return false;
      }

      TalretecParameterSet highlightSet = hwordUIHelper.GetParameterSet(ParameterType.Underline, -1, -1);

      // 将 ParameterSet 转换为 ColorInfo
      Talretec.Controls.Widgets.ColorInfo colorInfo = Talretec.Office.Util.ParameterSetUtil.ToColorInfo(highlightSet);

      // Any set that converts to a real ColorInfo leaves the option unchecked, as does a missing
      // frame or helper above.
      return colorInfo == null;
    }
	} // class UnderlineColorAutoUpdater

} // namespace Hword.Updater.Format
