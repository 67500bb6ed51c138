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
		media_pause,
		// The timeline's button kinds (Boutonの処理タイプ), on the same values.
		/// <summary>
		/// Bouton(+)
		/// </summary>
		Add = 0,
		/// <summary>
		/// Bouton(-)
		/// </summary>
		Drop = 1,
		/// <summary>
		/// Bouton(マーク)
		/// </summary>
		Mark = 2,
		/// <summary>
		///Bouton(Delterte)
		/// </summary>
		Delete = 3
	}
}
