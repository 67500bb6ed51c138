/*
 * Builds the preset theme's FormatScheme, filling subtle, moderate and intense entries in its
 * brush, pen, effect and background style tables. Every colour is the phClr scheme colour, altered
 * by tint, shade or satMod pairs, apart from the black shadows. The dpi argument is used only to
 * turn each EMU length into a logical size through UnitConverter.EmuToLogical. MsOffice2007Default
 * returns exactly this scheme.
 */
using System;
using Talretec.Office.Util;
using Talretec.Base.Type;
using Talretec.Model.Drawing;
using Color = Talretec.Model.Drawing.Color;


namespace Talretec.Model.Drawing
{
	#region =====================   PresetFormatScheme   ========================

	/// <summary>
	/// 사전 지정 Theme에 사용하는 PresetFormatScheme을 제공하는 Class입니다.
	/// </summary>
	internal static class PresetFormatScheme
	{

		/// <summary>
		/// Nothing checks dpi here; it is passed unchanged to each EmuToLogical call.
		/// </summary>
		public static FormatScheme DramezaDefault(int dpi)
		{

			FormatScheme pFormatScheme = FormatScheme.Create();

			#region 스타일관련
			// The subtle fill is the plain placeholder colour with no effects.
			pFormatScheme.BrushStyles[eFormatSchemeType.subtle]
					= SolidBrush.Create(Color.PhClr);

			// Moderate fill: a scaled linear gradient at 270 degrees. Its stops sit at 0, 0.35 and
			// 1, with tint falling 0.5, 0.37, 0.15 and satMod 3, 3, 3.5.
			GradientBrush gradientBrushModerate = GradientBrush.Create();
			gradientBrushModerate.RotationStyle
				= new Nullable<bool>(true);
			gradientBrushModerate.Style
				= new Nullable<eGradientStyle>(eGradientStyle.linear);
			gradientBrushModerate.Angle
				= Degree.Create(270);
			gradientBrushModerate.Scaled
				= new Nullable<bool>(true);
			gradientBrushModerate.Stops
				= GradientStops.Create(
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr, 
								MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.5f), 
								MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod,3)), 0),
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr, 
								MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.37f), 
								MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 3)), 0.35f),
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr, 
								MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.15f), 
								MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 3.5f)), 1));
			pFormatScheme.BrushStyles[eFormatSchemeType.moderate]
					= gradientBrushModerate;

			// Intense fill: same angle and style as the moderate one, but Scaled is false. It uses
			// shade instead of tint: 0.51, 0.93 and 0.94 at stops 0, 0.8 and 1.
			GradientBrush gradientBrushIntense = GradientBrush.Create();
			gradientBrushIntense.RotationStyle
				= new Nullable<bool>(true);
			gradientBrushIntense.Style
				= new Nullable<eGradientStyle>(eGradientStyle.linear);
			gradientBrushIntense.Angle
				= Degree.Create(270);
			gradientBrushIntense.Scaled
				= new Nullable<bool>(false);
			gradientBrushIntense.Stops
				= GradientStops.Create(
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr,
						MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.51f),
						MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 1.3f)), 0),
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr,
						MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.93f),
						MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 1.3f)), 0.8f),
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr,
						MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.94f),
						MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 1.35f)), 1));
			pFormatScheme.BrushStyles[eFormatSchemeType.intense]
					= gradientBrushIntense;
			#endregion

			#region 선 스타일 관련
			// Pen widths are 12700, 19050 and 38100 EMU, a 1 : 1.5 : 3 ratio before conversion.
			// Only the subtle pen adds a satMod effect, of 1.05.
			pFormatScheme.PenStyles[eFormatSchemeType.subtle] =
				 PresetPen.Solid (SolidBrush.Create( Color.CreateFromScheme(eSchemeType.phClr, 
												MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 1.05f))), 
				 UnitConverter.EmuToLogical(12700, dpi));
			pFormatScheme.PenStyles[eFormatSchemeType.moderate] =
				 PresetPen.Solid (SolidBrush.Create(Color.PhClr), UnitConverter.EmuToLogical(19050, dpi));
			pFormatScheme.PenStyles[eFormatSchemeType.intense] =
				 PresetPen.Solid (SolidBrush.Create(Color.PhClr), UnitConverter.EmuToLogical(38100, dpi));
			#endregion

			#region 효과 관련
			// The subtle and moderate shadows get equal settings, but they are built as separate
			// objects, so editing one leaves the other alone. Each is black at alpha 0.75, with
			// blur 38100 EMU, distance 25400 EMU and direction 90.
			OuterShadow outerShadow_Subtle = OuterShadow.Create(Color.CreateFromRgb(0, 0, 0, MapPair<eColorEffectType, float>.Create(eColorEffectType.alpha, 0.75f)));
			outerShadow_Subtle.BlurRadius = new Nullable<int>(UnitConverter.EmuToLogical(38100, dpi));
			outerShadow_Subtle.Distance = new Nullable<int>(UnitConverter.EmuToLogical(25400, dpi));
			outerShadow_Subtle.Direction = Degree.Create(90);

			OuterShadow outerShadow_Moderate = OuterShadow.Create(Color.CreateFromRgb(0, 0, 0, MapPair<eColorEffectType, float>.Create(eColorEffectType.alpha, 0.75f)));
			outerShadow_Moderate.BlurRadius = new Nullable<int>(UnitConverter.EmuToLogical(38100, dpi));
			outerShadow_Moderate.Distance = new Nullable<int>(UnitConverter.EmuToLogical(25400, dpi));
			outerShadow_Moderate.Direction = Degree.Create(90);

			// The intense effect is a reflection rather than a shadow: blur 12700 EMU, distance
			// 38100 EMU, start alpha 0.26, end position 0.28, direction 90, negative YScale and
			// RotationStyle off.
			Reflection reflection = Reflection.Create();
			reflection.BlurRadius = new Nullable<int>(UnitConverter.EmuToLogical(12700, dpi));
			reflection.StartAlpha = new Nullable<float>(0.26f);
			reflection.EndPos = new Nullable<float>(0.28f);
			reflection.Distance = new Nullable<int>(UnitConverter.EmuToLogical(38100,dpi));
			reflection.Direction = Degree.Create(90);
			reflection.YScale = new Nullable<float>(-1);
			reflection.RotationStyle = new Nullable<bool>(false);

			pFormatScheme.EffectStyles[eFormatSchemeType.subtle]
					= EffectStyle.Create(Effects.Create(outerShadow_Subtle));
			pFormatScheme.EffectStyles[eFormatSchemeType.moderate]
					= EffectStyle.Create(Effects.Create(outerShadow_Moderate));
			pFormatScheme.EffectStyles[eFormatSchemeType.intense]
					= EffectStyle.Create(Effects.Create(reflection));
			#endregion

			#region 배경 관련
			// The subtle background matches the subtle fill: a solid placeholder colour.
			pFormatScheme.BackgroundStyles[eFormatSchemeType.subtle]
					= SolidBrush.Create(Color.PhClr);

			// Moderate background: a circle gradient whose FillRect is built from 0.5, -0.8, 0.5
			// and 1.8. Its middle stop at 0.4 is the only one applying tint and shade together.
			GradientBrush gradientBrushBackgroundModerate = GradientBrush.Create();
			gradientBrushBackgroundModerate.RotationStyle
				= new Nullable<bool>(true);
			gradientBrushBackgroundModerate.Style
				= new Nullable<eGradientStyle>(eGradientStyle.circle);
			gradientBrushBackgroundModerate.FillRect
				= OffsetRect.Create(0.5f, -0.8f, 0.5f, 1.8f);
			gradientBrushBackgroundModerate.Stops
				= GradientStops.Create(
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr,
						MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.4f),
						MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 3.5f)), 0),
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr,
						MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.45f),
						MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.99f),
						MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 3.5f)), 0.4f),
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr,
						MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.2f),
						MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 2.55f)), 1));
			pFormatScheme.BackgroundStyles[eFormatSchemeType.moderate]
					= gradientBrushBackgroundModerate;

			// Intense background: a circle gradient with all four FillRect values at 0.5 and only
			// two stops. They run from tint 0.8 at 0 to shade 0.3 at 1.
			GradientBrush gradientBrushBackgroundIntense = GradientBrush.Create();
			gradientBrushBackgroundIntense.RotationStyle
				= new Nullable<bool>(true);
			gradientBrushBackgroundIntense.Style
				= new Nullable<eGradientStyle>(eGradientStyle.circle);
			gradientBrushBackgroundIntense.FillRect
				= OffsetRect.Create(0.5f, 0.5f, 0.5f, 0.5f);
			gradientBrushBackgroundIntense.Stops
				= GradientStops.Create(
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr,
						MapPair<eColorEffectType, float>.Create(eColorEffectType.tint, 0.8f),
						MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 3)), 0),
					Stop.Create (Color.CreateFromScheme(eSchemeType.phClr,
						MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.3f),
						MapPair<eColorEffectType, float>.Create(eColorEffectType.satMod, 2)), 1));
			pFormatScheme.BackgroundStyles[eFormatSchemeType.intense]
					= gradientBrushBackgroundIntense;

			#endregion

			// Every call builds new brushes, pens and effects, so the result shares no objects
			// with earlier calls.
			return pFormatScheme;
		}

		/// <summary>
		/// Currently returns the same format scheme as DramezaDefault; only the colour preset
		/// differs between the two themes.
		/// </summary>
		public static FormatScheme MsOffice2007Default(int dpi)
		{
			// Each call still builds a fresh scheme, because DramezaDefault creates every object
			// anew.
			return DramezaDefault(dpi);
		}
	}

	#endregion	// PresetFormatScheme
}
