/*
 * Turns a Color into one of six DrawingML color elements, chosen by its type, with the color
 * components as attributes and any color effects as child elements. Write opens the element, hands
 * the effect list to WriteColorEffect and then closes it, so the effects always end up nested
 * inside the color they modify. Ratios are scaled with RatioToEmu and angles with DegreeToEmu.
 */
using System;
using Talretec.Base.Type;
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Office.Util;

namespace Talretec.Filter.Drawing
{
	internal static class ColorWriter
	{
		/// <summary>
		/// writer, prefix and color must be non-null; a color whose Type matches no case writes
		/// nothing. Each case reads only the components of its own type: an srgbClr color, for
		/// example, reads R, G and B and joins them into a single val attribute.
		/// </summary>
		public static void Write(XmlWriter writer, string drawingMLPrefix, Color color)
		{
			Debug.AssertThrow(writer != null, ErrorCode.NullArgument);
			Debug.AssertThrow(drawingMLPrefix != null, ErrorCode.NullArgument);
			Debug.AssertThrow(color != null, ErrorCode.NullArgument);

			switch (color.Type)
			{
				case eColorType.hslClr:
					writer.StartElement(
						drawingMLPrefix, "hslClr",
						Attrib.Create("hue", TypeConverter.ToString(UnitConverter.DegreeToEmu(color.H.Value))),
						Attrib.Create("lum", TypeConverter.ToString(UnitConverter.RatioToEmu((float)color.L.Value))),
						Attrib.Create("sat", TypeConverter.ToString(UnitConverter.RatioToEmu((float)color.S.Value))));
					ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
					writer.EndElement(); // </a:hslClr>
					break;
				case eColorType.prstClr:
					writer.StartElement(
						drawingMLPrefix, "prstClr",
						Attrib.Create("val", TypeConverter.ToString(color.PresetValue.Value)));
					ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
					writer.EndElement(); // </a:prstClr>
					break;
				case eColorType.schemeClr:
					writer.StartElement(
						drawingMLPrefix, "schemeClr",
						Attrib.Create("val", TypeConverter.ToString(color.SchemeValue.Value)));
					ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
					writer.EndElement(); // </a:schemeClr>
					break;
				case eColorType.scrgbClr:
					writer.StartElement(
						drawingMLPrefix, "scrgbClr",
						Attrib.Create("b", TypeConverter.ToString(UnitConverter.RatioToEmu((float)color.ScB.Value))),
						Attrib.Create("g", TypeConverter.ToString(UnitConverter.RatioToEmu((float)color.ScG.Value))),
						Attrib.Create("r", TypeConverter.ToString(UnitConverter.RatioToEmu((float)color.ScR.Value))));
					ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
					writer.EndElement(); // </a:scrgbClr>
					break;
				case eColorType.srgbClr:
					writer.StartElement(
						drawingMLPrefix, "srgbClr",
						Attrib.Create("val", TypeConverter.ToString(color.R.Value, color.G.Value, color.B.Value)));
					ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
					writer.EndElement(); // </a:srgbClr>
					break;
				case eColorType.sysClr:
					writer.StartElement(
						drawingMLPrefix, "sysClr",
						Attrib.Create("val", TypeConverter.ToString(color.SystemValue.Value)));
					ColorWriter.WriteColorEffect(writer, drawingMLPrefix, color.ColorEffect);
					writer.EndElement(); // </a:sysClr>
					break;
			}
		}

		/// <summary>
		/// Writes one child element per effect pair, named after the pair's key, in collection
		/// order. A null effect list or a null pair writes nothing, and keys handled by no case are
		/// skipped.
		/// </summary>
		private static void WriteColorEffect(XmlWriter writer, string drawingMLPrefix, ColorEffect colorEffect)
		{
			Debug.AssertThrow(writer != null, ErrorCode.NullArgument);
			Debug.AssertThrow(drawingMLPrefix != null, ErrorCode.NullArgument);

			if (colorEffect == null) return;

			foreach (MapPair<eColorEffectType, float> pair in colorEffect.Collection)
			{
				if (pair == null) continue;

				switch (pair.Key)
				{
					// These effects carry a ratio, scaled by RatioToEmu into the val attribute.
					case eColorEffectType.alpha:
					case eColorEffectType.alphaMod:
					case eColorEffectType.alphaOff:
					case eColorEffectType.blue:
					case eColorEffectType.blueMod:
					case eColorEffectType.blueOff:
					case eColorEffectType.green:
					case eColorEffectType.greenMod:
					case eColorEffectType.greenOff:
					case eColorEffectType.lum:
					case eColorEffectType.lumMod:
					case eColorEffectType.lumOff:
					case eColorEffectType.red:
					case eColorEffectType.redMod:
					case eColorEffectType.redOff:
					case eColorEffectType.sat:
					case eColorEffectType.satMod:
					case eColorEffectType.satOff:
					case eColorEffectType.shade:
					case eColorEffectType.tint:
					case eColorEffectType.hueMod:
						writer.StartElement(drawingMLPrefix, TypeConverter.ToString(pair.Key), Attrib.Create("val", TypeConverter.ToString(UnitConverter.RatioToEmu(pair.Value))));
						writer.EndElement(); // </a:pair.Key>
						break;
					// Hue and its offset are angles, so they go through DegreeToEmu instead of the
					// ratio scaling.
					case eColorEffectType.hue:
					case eColorEffectType.hueOff:
						writer.StartElement(drawingMLPrefix, TypeConverter.ToString(pair.Key), Attrib.Create("val", TypeConverter.ToString(UnitConverter.DegreeToEmu(pair.Value))));
						writer.EndElement(); // </a:pair.Key>
						break;
					// These effects take no value in the markup. A pair is written as an empty
					// element for its key only when its value is exactly 1.0f, so a value of 0.5f
					// or 0 writes nothing.
					case eColorEffectType.comp:
					case eColorEffectType.gamma:
					case eColorEffectType.gray:
					case eColorEffectType.inv:
					case eColorEffectType.invGamma:
						if (pair.Value == 1.0f)
						{
							writer.StartElement(drawingMLPrefix, TypeConverter.ToString(pair.Key));
							writer.EndElement(); // </a:pair.Key>
						}
						break;
				}
			}
		}
	}
}
