namespace Hsl.Controls.Widget
{
	/// <summary>
	/// 현재 정렬 뷰에서 선택된 아이템 타입
	/// </summary>
	public enum SelectItemType
	{
		/// <summary>
		/// None is zero, so an unset field reads as None.
		/// </summary>
		None,
		SlideThumbnail,
		MasterThumbnail,
		LayoutThumbnail,
		Section
	}
}
