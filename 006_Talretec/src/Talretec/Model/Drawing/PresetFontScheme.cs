/*
 * Builds the font scheme for preset themes from one typeface. The major and minor Fonts entries
 * are identical, with the typeface in the first slot and empty strings in the other two. The
 * scheme name is empty. A null typeface is rejected, but an empty string is allowed.
 */
using Talretec.Base.Type;
using Talretec.Model.Drawing;

namespace Talretec.Model.Drawing
{
	#region ======================   PresetFontScheme   =========================

	/// <summary>
	/// 사전 지정 Theme에 사용하는 PresetFontScheme을 제공하는 Class입니다.
	/// </summary>
	internal static class PresetFontScheme
	{
		public static FontScheme DramezaDefault(string typeface)
		{
			Debug.AssertThrow((typeface != null), ErrorCode.Null);

			return FontScheme.Create("",
				Fonts.Create(TextFont.Create(typeface), TextFont.Create(""), TextFont.Create("")),
				Fonts.Create(TextFont.Create(typeface), TextFont.Create(""), TextFont.Create("")));
		}

		/// <summary>
		/// Does not check typeface itself; DramezaDefault rejects null.
		/// </summary>
		public static FontScheme MsOffice2007Default(string typeface)
		{
			return PresetFontScheme.DramezaDefault(typeface);
		}
	}

	#endregion //PresetFontScheme
}
