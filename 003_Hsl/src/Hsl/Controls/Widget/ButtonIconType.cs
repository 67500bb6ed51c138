namespace Hsl.Controls.Widget
{
	/// <summary>
	/// Hyperlink에서 UI 표시 형태
	/// </summary>
	public enum ButtonIconType
	{
		/// <summary>
		/// Lower-case names; normal is 0, media_play 1, media_pause 2.
		/// </summary>
		normal = 0,
		media_play,
		media_pause
	}
}
