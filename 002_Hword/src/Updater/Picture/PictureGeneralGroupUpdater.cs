/*
 * Provides updaters for the saturation, colour-temperature and recolour controls.
 * GroupListPictureActor picks the highlighted list entry from the (group, index) pair the UI
 * helper reports for ActionID, and the saturation, temperature and recolour list updaters inherit
 * it unchanged. The two number-box updaters fill their boxes from the common parameter set, or
 * mark them don't-care when their item is absent. The other-colour picker is bound to the
 * PictureRecolor parameter type, and RecolorNoneUpdater adds nothing to its checkable base.
 */
using System;
using System.Collections.Generic;
using HC = Talretec.Controls;
using HwordAppModule;

namespace Hword.Updater.Picture
{
	/// <summary>
	/// This is a shared base for lists whose selection is not split by group. Unlike the brightness
	/// and contrast lists, it ignores the id, so every subclass reports the same index for whatever
	/// control it serves.
	/// </summary>
	class GroupListPictureActor : HwordSelectEditableUpdater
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

      // The group half of the pair is not compared, so the index is returned whatever group the
      // helper reports.
      return selection;
    }

	} // class GroupListPictureActor

	/// <summary>
	/// 图片饱和度列表框更新器
	/// </summary>
	class PictureSaturationListUpdater : GroupListPictureActor
	{
	} // class PictureSaturationListUpdater

  /// <summary>
  /// 图片色彩饱和度自动的更新器
  /// </summary>
  class PictureColorSaturationUpdater : HwordUpdater
  {
    /// <summary>
    /// 更新数字框
    /// </summary>
    /// <param name="widget">ITalretecUI实例</param>
    /// <param name="flag">刷新目标标志</param>
    protected override void OnUpdate(HC.Widgets.Widget widget, int flag)
    {
      Talretec.Foundation.Interface.ITalretecNumberEditable numberEditable = widget as Talretec.Foundation.Interface.ITalretecNumberEditable;
      HwordUIHelper hUIHelper = HwordFrame.GetUIHelper();

      if (hUIHelper == null)
      {
        return;
      }

      // Both number-box updaters here read the same common parameter set with -1, -1 arguments and
      // test only for their own attribute.
      TalretecParameterSetModule.TalretecParameterSet tmpSet = hUIHelper.GetParameterSet(ParameterType.Common, -1, -1);

      if (tmpSet.ItemExist(Hword.Define.HwordDefine.Default.Attribute.SATURATION))
      {
        numberEditable.IsDontCare = false;
        // The stored float is shown times 100, so 1.5 becomes 150.
        numberEditable.Value = tmpSet.GetFloat(Hword.Define.HwordDefine.Default.Attribute.SATURATION) * 100;
      }
      else
      {
        numberEditable.IsDontCare = true;
      }
    }
	} // class PictureColorSaturationUpdater 

	/// <summary>
	/// 图片色温下拉列表更新器
	/// </summary>
	class PictureTemperatureListUpdater : GroupListPictureActor
	{
	} // class PictureTemperatureListUpdater

  /// <summary>
  /// 图片色温自动的更新器
  /// </summary>
  class PictureColorTemperatureUpdater : HwordUpdater
  {
    /// <summary>
    /// 更新数字框
    /// </summary>
    /// <param name="widget">ITalretecUI实例</param>
    /// <param name="flag">刷新目标标志</param>
    protected override void OnUpdate(HC.Widgets.Widget widget, int flag)
    {
      Talretec.Foundation.Interface.ITalretecNumberEditable numberEditable = widget as Talretec.Foundation.Interface.ITalretecNumberEditable;
      HwordUIHelper hUIHelper = HwordFrame.GetUIHelper();

      if (hUIHelper == null)
      {
        return;
      }

      TalretecParameterSetModule.TalretecParameterSet tmpSet = hUIHelper.GetParameterSet(ParameterType.Common, -1, -1);

      if (tmpSet.ItemExist(Hword.Define.HwordDefine.Default.Attribute.COLOR_TEMPERATURE))
      {
        numberEditable.IsDontCare = false;
        // Unlike saturation, the temperature is read as an int and shown as is, with no scaling.
        numberEditable.Value = tmpSet.GetInt(Hword.Define.HwordDefine.Default.Attribute.COLOR_TEMPERATURE);
      }
      else
      {
        numberEditable.IsDontCare = true;
      }
    }
	} // class PictureColorTemperatureUpdater 

	/// <summary>
	/// 图片重新着色下拉列表框更新器
	/// </summary>
	class PictureRecolorUpdater : GroupListPictureActor
	{
	} // class PictureRecolorUpdater

	/// <summary>
	/// 图片其他颜色下拉列表框更新器
	/// </summary>
	class PictureOtherColorListUpdater : HwordColorPickerUpdater
	{
		/// <summary>
		/// 默认构造
		/// </summary>
		public PictureOtherColorListUpdater() : base(ParameterType.PictureRecolor)
		{
		}
	} // class PictureOtherColorListUpdater

	/// <summary>
	/// RecolorNoneUpdater
	/// </summary>
	class RecolorNoneUpdater : HwordCheckableUpdater
	{
	} // class RecolorNoneUpdater

} // namespace Hword.Updater.Picture
