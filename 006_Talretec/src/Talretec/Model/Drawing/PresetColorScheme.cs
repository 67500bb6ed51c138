/*
 * Supplies two preset ColorSchemes for built-in themes. Both have the same name string, the same
 * first two system colours and the same last two RGB colours. They differ in the eight colours
 * between those, listed in ColorScheme.Create's parameter order.
 */
using System;
using Talretec.Model.Drawing;
using Talretec.Base.Type;
using Color = Talretec.Model.Drawing.Color;

namespace Talretec.Model.Drawing
{
	#region =========================   PresetColorScheme   =========================

	/// <summary>
	/// 사전 지정 Theme에 사용하는 PresetColorScheme을 제공하는 Class입니다.
	/// </summary>
	public static class PresetColorScheme
	{
		/// <summary>
		/// Calls ColorScheme.Create again on every read rather than caching a scheme in a field.
		/// </summary>
		public static ColorScheme DramezaDefault
		{
			get
			{
				// The name is followed by twelve colours in ColorScheme.Create's parameter order:
				// two system colours, then ten RGB values.
				ColorScheme pResult = ColorScheme.Create(
					"DrawingMLWriter.Default",
						Color.WindowText,
						Color.Window,
						Color.CreateFromRgb(   28,   61,   98),
						Color.CreateFromRgb(  227,  220,  193),
						Color.CreateFromRgb(   49,   95,  151),
						Color.CreateFromRgb(  199,   82,   82),
						Color.CreateFromRgb(  233,  174,   43),
						Color.CreateFromRgb(  105,  155,   55),
						Color.CreateFromRgb (  53,  135,  145),
						Color.CreateFromRgb( 202,   86,  167),
						Color.CreateFromRgb( 0,  0,  255),
						Color.CreateFromRgb( 128,  0,  128));

				return pResult;
			}
		}

		/// <summary>
		/// Differs from DramezaDefault only in the second pair of base colours and the six
		/// accents; both link colours are identical.
		/// </summary>
		public static ColorScheme MsOffice2007Default
		{
			get
			{
				// Uses the same name string as DramezaDefault, so the name alone does not tell the
				// two presets apart.
				ColorScheme pResult = ColorScheme.Create(
					"DrawingMLWriter.Default",
						Color.WindowText,
						Color.Window,
						Color.CreateFromRgb(  31,   73,  125),
						Color.CreateFromRgb(  238,  236,  225),
						Color.CreateFromRgb(  79,  129,  189),
						Color.CreateFromRgb(  192,   80,   77),
						Color.CreateFromRgb(  155,  187,   89),
						Color.CreateFromRgb(  128,  100,  162),
						Color.CreateFromRgb (  75,  172,  198),
						Color.CreateFromRgb( 247,   150,  70),
						Color.CreateFromRgb( 0,  0,  255),
						Color.CreateFromRgb( 128,  0,  128));

				return pResult;
			}
		}
	}

	#endregion	// PresetColorScheme
}
