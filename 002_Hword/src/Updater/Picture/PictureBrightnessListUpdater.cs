/*
 * Picks the highlighted entry in the brightness drop-down lists. The UI helper reports the current
 * selection for this updater's ActionID as a (group, index) pair, and a list gets that index only
 * when its own group matches. IDC_Light is group 0 and IDC_Dark is group 1, so at most one of them
 * highlights at a time.
 */
using System;
using System.Collections.Generic;
using HC = Talretec.Controls;
using HwordAppModule;

namespace Hword.Updater.Picture
{
  /// <summary>
  /// 图片亮度下拉列表自适应更新器
  /// </summary>
  class PictureBrightnessListUpdater : HwordSelectEditableUpdater
  {
    /// <summary>
    /// 获取当前选中位置的下标
    /// </summary>
    /// <param name="id">控件的编号</param>
    /// <returns>选中下标，为-1时，列表框中没有被选中的项</returns>
    protected override int OnGetSelectedIndex(string id)
    {
      HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;

      if (frame == null)
      {
        return -1;
      }

      HwordUIHelper hwordUIHelper = frame.FrameProxy.GetUIHelper();

      KeyValuePair<int, int> selectionIndex = hwordUIHelper.GetSelctionIndex(ActionID);

      int group = selectionIndex.Key;
      int selection = selectionIndex.Value;

      int idGroup = -1;

      if (id.Equals("IDC_Light"))
      {
        idGroup = 0; // 正值
      }
      else if (id.Equals("IDC_Dark"))
      {
        idGroup = 1; // 负值
      }

      // For example, a pair of (1, 3) gives IDC_Dark index 3 and IDC_Light -1.
      if (group == idGroup)
      {
        return selection;
      }

      return -1;
    }
	} // class PictureBrightnessListUpdater 
} // namespace Hword.Updater.Picture
