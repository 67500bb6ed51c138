using System;
using Talretec.Model.Drawing;
using Talretec.Base.Type;
using Color = Talretec.Model.Drawing.Color;

namespace Talretec.Model.Drawing
{
	#region ==========================   PresetStyle   ===========================

	/// <summary>
	/// 사전 지정 Theme에 사용하는 PresetStyles을 제공하는 Class입니다.
	/// </summary>
	/// <remarks>
	/// PresetStyle은 새로운 Shape 개체가 생성되는 경우, 기존 Shape 개체의 Style을 복제하지 않으며,
	/// 아무런 Style가 적용되지 않도록 하기 위해 사용됩니다.
	/// </remarks>
	public static class PresetStyle
	{
		public static Style Shape
		{
			get
			{
				// Arguments are line, fill, effect and font references; effect uses none so new
				// shapes get no shadow or reflection.
				Style pResult
					= Style.Create(
						StyleRef.Create (eFormatSchemeType.subtle, Color.Accent1),
						StyleRef.Create (eFormatSchemeType.moderate, Color.CreateFromScheme(eSchemeType.accent1,
								MapPair<eColorEffectType, float>.Create(eColorEffectType.shade, 0.5f))),
						StyleRef.Create (eFormatSchemeType.none, Color.Accent1),
						FontRef.Create (eFontSchemeType.minor, Color.Lt1));

				return pResult;
			}
		}
	}

	#endregion	// PresetStyle





	#region ========================   PresetPen   ===========================

	/// <summary>
	/// 사전 지정 Theme에 사용하는 Pen을 제공하는 Class입니다.
	/// </summary>
	internal static class PresetPen
	{
		/// <summary>
		/// Fixes cap, compound, alignment and dash to flat, single, centre and solid; only brush
		/// and thickness vary.
		/// </summary>
		public static Pen Solid(Brush brush, int thickness)
		{
			Pen pResult = Pen.Create();
			pResult.Brush = brush;
			pResult.Thickness = new Nullable<int>(thickness);
			pResult.LineCapStyle = new Nullable<eLineCapStyle>(eLineCapStyle.flat);
			pResult.CompoundStyle = new Nullable<eCompoundStyle>(eCompoundStyle.sng);
			pResult.PenAlignStyle = new Nullable<ePenAlignStyle>(ePenAlignStyle.ctr);
			pResult.DashStyle = new Nullable<eDashStyle>(eDashStyle.solid);

			return pResult;
		}
	}

	#endregion	// PresetPen
}
