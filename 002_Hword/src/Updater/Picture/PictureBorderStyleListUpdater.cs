using HC = Talretec.Controls;
using HwordAppModule;

namespace Hword.Updater.Picture
{
	/// <summary>
	/// 外框类型选择
	/// </summary>
	class PictureBorderStyleListUpdater : HwordSelectEditableUpdater
	{
		/// <summary>
		/// 获取当前选中位置的下标
		/// </summary>
		/// <param name="id">控件的编号</param>
		/// <returns>选中下标，为-1时，列表框中没有被选中的项</returns>
		protected override int OnGetSelectedIndex(string id)
		{
			// This list never shows a selected border style.
			return -1;
		}
	} // class PictureBorderStyleListUpdater

	/// <summary>
	/// 无边框按钮更新器
	/// </summary>
	class PictureBorderStyleNoneUpdater : HwordCheckableUpdater
	{
		/// <summary>
		/// 取得当前选项是否可用
		/// </summary>
		/// <returns>返回是否可用</returns>
		protected override bool OnIsEnabled()
		{
			// The active frame is dereferenced directly, so this must only run while a frame
			// exists.
			HwordMarkerProxy marker = HwordFrameManager.Instance.ActiveFrame.Marker;

			if (marker == null)
			{
				return false;
			}

			// The no-border button is enabled only for a shape selection.
			return (marker.GetSelectionType() == SelectionType.ShapeSelection);
		}
	} // class PictureBorderStyleNoneUpdater

} // namespace Hword.Updater.Picture
