/*
 * Serializes drawing effect models into DrawingML XML elements through a shared XmlWriter.
 * WriteEffects opens an effectLst element and routes each entry of the collection, by its key, to
 * one private writer per supported effect type. WriteImageEffects routes a different set of keys
 * the same way, but writes the elements straight into whatever element the caller has open. Each
 * private writer opens its element, adds attributes only for values that are set, writes any child
 * color or brush, and then closes the element. Lengths pass through LogicalToEmu with the caller's
 * dpi, while ratios and angles are converted without it.
 */
using Talretec.Base.Type;
using Talretec.Office.Util;
using Talretec.IO;
using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing
{
	/// <summary>
	/// 이펙트 작성자입니다.
	/// </summary>
	public sealed class EffectWriter
	{
		/// <summary>
		/// Output shared with the caller and with the ColorWriter and BrushWriter calls below;
		/// every element is appended at the writer's current position, inside whatever element is
		/// open there.
		/// </summary>
		private readonly Talretec.IO.XmlWriter writer;
		/// <summary>
		/// Namespace prefix for every element written here; it is also passed to ColorWriter and
		/// used for both prefix arguments of BrushWriter.
		/// </summary>
		private readonly string drawingMLPrefix;
		/// <summary>
		/// The relation prefix, relationships and image manager are not used directly by this
		/// class; they are only forwarded to the BrushWriter created for fill overlays.
		/// </summary>
		private readonly string relationPrefix;

		private readonly Relationships relationships;
		private readonly ImageSaveManager imageSaveManager;

		private XmlWriter Writer =>
			writer;

		private string DrawingMLPrefix =>
			drawingMLPrefix;

		private string RelationPrefix =>
			relationPrefix;

		private Relationships Relationships =>
			relationships;

		private ImageSaveManager ImageSaveManager =>
			imageSaveManager;

		private EffectWriter(XmlWriter writer,
				string drawingMLPrefix, string relationPrefix,
				Relationships relationships, ImageSaveManager imageSaveManager)
		{
			// Each reference argument is asserted non-null here. Dpi is not a field of this class;
			// it is passed to each write call instead.
			Debug.AssertThrow(writer != null);
			Debug.AssertThrow(drawingMLPrefix != null);
			Debug.AssertThrow(relationPrefix != null);
			Debug.AssertThrow(relationships != null);
			Debug.AssertThrow(imageSaveManager != null);

			this.writer = writer;
			this.drawingMLPrefix = drawingMLPrefix;
			this.relationPrefix = relationPrefix;
			this.relationships = relationships;
			this.imageSaveManager = imageSaveManager;
		}


		/// <summary>
		/// 	생성합니다.
		/// </summary>
		/// <param name="writer">
		/// 	writer입니다.
		/// </param>
		/// <param name="drawingMLPrefix">
		/// 	drawingMLPrefix입니다.
		/// </param>
		/// <param name="relationPrefix">
		/// 	relationPrefix입니다.
		/// </param>
		/// <param name="relationships">
		/// 	relationships입니다.
		/// </param>
		/// <param name="imageSaveManager">
		/// 	imageSaveManager입니다.
		/// </param>
		/// <returns>
		/// 	생성된 <see cref="EffectWriter" />입니다.
		/// </returns>
		public static EffectWriter Create(XmlWriter writer,
				string drawingMLPrefix, string relationPrefix,
				Relationships relationships, ImageSaveManager imageSaveManager)
		{
			// Factory over the private constructor; each call yields a new instance holding the
			// references it was given.
			return new EffectWriter(writer,
				drawingMLPrefix, relationPrefix, relationships, imageSaveManager);
		}

		/// <summary>
		/// Effect를 작성합니다.
		/// </summary>
		/// <param name="effects">Effect 컬렉션입니다.</param>
		/// <param name="dpi">DPI입니다.</param>
		public void WriteEffects(Effects effects, int dpi)
		{
			// A null collection writes nothing at all, not even an empty effectLst. A non-null but
			// empty collection still writes an empty effectLst.
			if (effects == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "effectLst");

			// Entries are written in the collection's iteration order. The key picks the writer
			// and the value is cast with as, so a value whose runtime type does not match its key
			// becomes null and that writer returns without output.
			foreach (MapPair<eEffectType, Effect> iter in effects.Collection)
			{
				switch (iter.Key)
				{
				case eEffectType.fillOverlay:
					this.WriteFillOverlay(iter.Value as FillOverlay, dpi);
					break;
				case eEffectType.glow:
					this.WriteGlow(iter.Value as Glow, dpi);
					break;
				case eEffectType.innerShdw:
					this.WriteInnerShadow(iter.Value as InnerShadow, dpi);
					break;
				case eEffectType.outerShdw:
					this.WriteOuterShadow(iter.Value as OuterShadow, dpi);
					break;
				case eEffectType.reflection:
					this.WriteReflection(iter.Value as Reflection, dpi);
					break;
				case eEffectType.softEdge:
					this.WriteSoftEdge(iter.Value as SoftEdge, dpi);
					break;
				// These keys, and any key not listed, write nothing inside effectLst.
				case eEffectType.alphaBiLevel:
				case eEffectType.alphaCeiling:
				case eEffectType.alphaFloor:
				case eEffectType.alphaInv:
				case eEffectType.alphaMod:
				case eEffectType.alphaRepl:
				case eEffectType.blur:
				case eEffectType.prstShdw:
				default:
					break;
				}
			}

			// Closes effectLst after all entries, so every effect element written above is its
			// child.
			this.Writer.EndElement();
		}

		/// <summary>
		/// 그림 Effect를 작성합니다.
		/// </summary>
		/// <param name="imageEffects">imageEffects입니다.</param>
		/// <param name="dpi">dpi입니다.</param>
		public void WriteImageEffects(ImageEffects imageEffects, int dpi)
		{
			// Unlike WriteEffects, no wrapper element is written, so the elements land directly
			// inside the element the caller currently has open. A null argument writes nothing.
			if (imageEffects == null)
			{
				return;
			}

			// Uses the same key-based dispatch as WriteEffects, but over a different key set;
			// fillOverlay is the only key handled by both methods.
			foreach (MapPair<eEffectType, Effect> iter in imageEffects.Collection)
			{
				switch (iter.Key)
				{
				case eEffectType.alphaModFix:
					this.WriteAlphaModFix(iter.Value as AlphaModFix);
					break;
				case eEffectType.biLevel:
					this.WriteBiLevel(iter.Value as BiLevel);
					break;
				case eEffectType.clrChange:
					this.WriteColorChange(iter.Value as ColorChange);
					break;
				case eEffectType.duotone:
					this.WriteDuotone(iter.Value as Duotone);
					break;
				case eEffectType.fillOverlay:
					this.WriteFillOverlay(iter.Value as FillOverlay, dpi);
					break;
				case eEffectType.grayscl:
					this.WriteGrayscale(iter.Value as Grayscale);
					break;
				case eEffectType.lum:
					this.WriteLuminance(iter.Value as Luminance);
					break;
				// Shadow, glow, reflection and the remaining keys listed here are ignored on this
				// path even when present in the collection.
				case eEffectType.innerShdw:
				case eEffectType.outerShdw:
				case eEffectType.reflection:
				case eEffectType.glow:
				case eEffectType.softEdge:
				case eEffectType.alphaBiLevel:
				case eEffectType.alphaCeiling:
				case eEffectType.alphaFloor:
				case eEffectType.alphaInv:
				case eEffectType.alphaMod:
				case eEffectType.alphaRepl:
				case eEffectType.blur:
				case eEffectType.clrRepl:
				case eEffectType.hsl:
				case eEffectType.tint:
				default:
					break;
				}
			}
		}

		/// <summary>
		/// writes the alpha modulation effect element.
		/// </summary>
		/// <param name="effect">the alpha mod fix.</param>
		/// <remarks>
		/// <para>
		/// writes the &lt;alphaModFix&gt; element.
		/// </para>
		/// </remarks>
		private void WriteAlphaModFix(
				Talretec.Model.Drawing.AlphaModFix effect)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "alphaModFix");

			// amt is emitted only when Amount is set; the value is cast to float before
			// RatioToEmu, and the converted result is formatted by TypeConverter.
			if (effect.Amount != null)
			{
				this.Writer.Attrib("amt",
					TypeConverter.ToString(
						UnitConverter.RatioToEmu((float)effect.Amount)));
			}

			this.Writer.EndElement();  // alphaModFix
		}

		/// <summary>
		/// writes the bi-level effect element.
		/// </summary>
		/// <param name="effect">the bi-level.</param>
		/// <remarks>
		/// <para>
		/// writes the &lt;biLevel&gt; element.
		/// </para>
		/// </remarks>
		private void WriteBiLevel(
				Talretec.Model.Drawing.BiLevel effect)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "biLevel");

			// thresh is written unconditionally, so every biLevel element carries it.
			this.Writer.Attrib("thresh",
					TypeConverter.ToString(
						UnitConverter.RatioToEmu(effect.Threshold)));

			this.Writer.EndElement();  // biLevel
		}

		/// <summary>
		/// writes the color change effect element.
		/// </summary>
		/// <param name="effect">the color change.</param>
		/// <remarks>
		/// <para>
		/// writes the &lt;clrChange&gt; element.
		/// </para>
		/// </remarks>
		private void WriteColorChange(
				Talretec.Model.Drawing.ColorChange effect)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "clrChange");

			// useA is written before the clrFrom and clrTo children because attributes belong to
			// the clrChange start tag.
			if (effect.UseAlpha != null)
			{
				this.Writer.Attrib("useA",
					TypeConverter.ToString(effect.UseAlpha.Value));
			}

			// Each color is wrapped in its own element, first clrFrom and then clrTo, so the two
			// colors are told apart by element name.
			this.Writer.StartElement(this.DrawingMLPrefix, "clrFrom");
			ColorWriter.Write(this.Writer, this.DrawingMLPrefix,
					effect.FromColor);
			this.Writer.EndElement();

			this.Writer.StartElement(this.DrawingMLPrefix, "clrTo");
			ColorWriter.Write(this.Writer, this.DrawingMLPrefix,
					effect.ToColor);
			this.Writer.EndElement();

			this.Writer.EndElement();  // clrChange
		}

		/// <summary>
		/// writes the two-tone effect element.
		/// </summary>
		/// <param name="effect">the duotone.</param>
		/// <remarks>
		/// <para>
		/// writes the &lt;duotone&gt; element.
		/// </para>
		/// </remarks>
		private void WriteDuotone(
				Talretec.Model.Drawing.Duotone effect)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "duotone");

			// There are no wrapper elements here: the two colors are distinguished only by order,
			// dark first and bright second, so swapping these calls reverses them in the output.
			ColorWriter.Write(this.Writer, this.DrawingMLPrefix,
					effect.DarkColor);
			ColorWriter.Write(this.Writer, this.DrawingMLPrefix,
					effect.BrightColor);

			this.Writer.EndElement();  // duotone
		}

		/// <summary>
		/// writes the fill overlay effect element.
		/// </summary>
		/// <param name="effect">the fill overlay.</param>
		/// <remarks>
		/// <para>
		/// writes the &lt;fillOverlay&gt; element.
		/// </para>
		/// </remarks>
		private void WriteFillOverlay(
				Talretec.Model.Drawing.FillOverlay effect, int dpi)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "fillOverlay");
			// blend is always written, and before the brush child is appended, since it belongs to
			// the fillOverlay start tag.
			this.Writer.Attrib("blend",
					TypeConverter.ToString(effect.BlendType));

			// A new BrushWriter is built for each overlay. The DrawingML prefix is passed for both
			// of its prefix arguments, and the relation prefix, relationships and image manager
			// are forwarded to it.
			BrushWriter brushWriter = BrushWriter.Create(this.Writer,
					this.DrawingMLPrefix, this.DrawingMLPrefix,
					this.RelationPrefix, this.Relationships,
					this.ImageSaveManager);
			// The caller's dpi is passed through unchanged to the brush.
			brushWriter.Write(effect.Brush, dpi);

			this.Writer.EndElement();  // fillOverlay
		}

		/// <summary>
		/// writes the grayscale effect element.
		/// </summary>
		/// <param name="effect">the grayscale.</param>
		/// <remarks>
		/// <para>
		/// writes the &lt;grayscl&gt; element.
		/// </para>
		/// </remarks>
		private void WriteGrayscale(
				Talretec.Model.Drawing.Grayscale effect)
		{
			if (effect == null)
			{
				return;
			}

			// Grayscale has no attributes; the empty element alone carries the effect.
			this.Writer.StartElement(this.DrawingMLPrefix, "grayscl");

			this.Writer.EndElement();  // grayscl
		}

		/// <summary>
		/// writes the luminance effect element.
		/// </summary>
		/// <param name="effect">The luminance.</param>
		/// <remarks>
		/// <para>
		/// writes the &lt;lum&gt; element.
		/// </para>
		/// </remarks>
		private void WriteLuminance(
				Talretec.Model.Drawing.Luminance effect)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "lum");

			// bright and contrast are independent: either, both or neither may appear, and each is
			// converted with RatioToEmu after a float cast.
			if (effect.Brightness != null)
			{
				this.Writer.Attrib("bright",
					TypeConverter.ToString(
						UnitConverter.RatioToEmu(
							(float)effect.Brightness)));
			}

			if (effect.Contrast != null)
			{
				this.Writer.Attrib("contrast",
					TypeConverter.ToString(
						UnitConverter.RatioToEmu((float)effect.Contrast)));
			}

			this.Writer.EndElement();  // lum
		}

		/// <summary>
		/// The glow radius is a length, so it is converted with the dpi: the same logical radius
		/// gives a different EMU value at a different dpi. The color child follows the optional rad
		/// attribute.
		/// </summary>
		private void WriteGlow(Glow effect, int dpi)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "glow");
			if (effect.Radius != null)
			{
				this.Writer.Attrib("rad",
						TypeConverter.ToString(
							UnitConverter.LogicalToEmu(effect.Radius.Value, dpi)));
			}

			ColorWriter.Write(this.Writer, this.DrawingMLPrefix,
					effect.Color);

			this.Writer.EndElement();
		}

		/// <summary>
		/// blurRad and dist are lengths converted with the dpi, while dir is an angle converted
		/// without it. Each attribute is omitted when unset, and the color child comes last, after
		/// all attributes.
		/// </summary>
		private void WriteInnerShadow(InnerShadow effect, int dpi)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "innerShdw");
			if (effect.BlurRadius != null)
			{
				this.Writer.Attrib("blurRad",
						TypeConverter.ToString(
							UnitConverter.LogicalToEmu(effect.BlurRadius.Value, dpi)));
			}

			// Null is cast to Degree so that the comparison is made between two Degree operands;
			// dir is written only when Direction is set.
			if ((Degree)null != effect.Direction)
			{
				this.Writer.Attrib("dir",
						TypeConverter.ToString(
							UnitConverter.DegreeToEmu(
								effect.Direction.Value)));
			}

			if (effect.Distance != null)
			{
				this.Writer.Attrib("dist",
						TypeConverter.ToString(
							UnitConverter.LogicalToEmu(effect.Distance.Value, dpi)));
			}

			ColorWriter.Write(this.Writer,
					this.DrawingMLPrefix, effect.Color);

			this.Writer.EndElement();
		}

		/// <summary>
		/// The outer shadow carries the same blur, direction and distance attributes as the inner
		/// shadow, plus alignment, skew, rotation style and scale. All of them are written in a
		/// fixed order and before the color child.
		/// </summary>
		private void WriteOuterShadow(OuterShadow effect, int dpi)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "outerShdw");
			if (effect.Align != null)
			{
				this.Writer.Attrib("algn",
						TypeConverter.ToString(effect.Align.Value));
			}

			if (effect.BlurRadius != null)
			{
				this.Writer.Attrib("blurRad",
						TypeConverter.ToString(
							UnitConverter.LogicalToEmu(effect.BlurRadius.Value, dpi)));
			}

			if ((Degree)null != effect.Direction)
			{
				this.Writer.Attrib("dir",
						TypeConverter.ToString(
							UnitConverter.DegreeToEmu(
								effect.Direction.Value)));
			}

			if (effect.Distance != null)
			{
				this.Writer.Attrib("dist",
						TypeConverter.ToString(
							UnitConverter.LogicalToEmu(effect.Distance.Value, dpi)));
			}

			// kx and ky are angles like dir, so they go through DegreeToEmu without the dpi.
			if ((Degree)null != effect.XSkew)
			{
				this.Writer.Attrib("kx",
						TypeConverter.ToString(
							UnitConverter.DegreeToEmu(
								effect.XSkew.Value)));
			}

			if ((Degree)null != effect.YSkew)
			{
				this.Writer.Attrib("ky",
						TypeConverter.ToString(
							UnitConverter.DegreeToEmu(
								effect.YSkew.Value)));
			}

			if (effect.RotationStyle != null)
			{
				this.Writer.Attrib("rotWithShape",
						TypeConverter.ToString(effect.RotationStyle.Value));
			}

			// sx and sy are ratios; each is cast to float and converted with RatioToEmu.
			if (effect.XScale != null)
			{
				this.Writer.Attrib("sx",
						TypeConverter.ToString(
							UnitConverter.RatioToEmu(
								(float)effect.XScale)));
			}

			if (effect.YScale != null)
			{
				this.Writer.Attrib("sy",
						TypeConverter.ToString(
							UnitConverter.RatioToEmu(
								(float)effect.YScale)));
			}

			ColorWriter.Write(this.Writer,
					this.DrawingMLPrefix, effect.Color);

			this.Writer.EndElement();
		}

		/// <summary>
		/// Reflection writes only attributes and no color child. Lengths use the dpi, angles use
		/// DegreeToEmu, and alphas, positions and scales use RatioToEmu.
		/// </summary>
		private void WriteReflection(Reflection effect, int dpi)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "reflection");
			if (effect.Align != null)
			{
				this.Writer.Attrib("algn",
						TypeConverter.ToString(effect.Align.Value));
			}

			if (effect.BlurRadius != null)
			{
				this.Writer.Attrib("blurRad",
						TypeConverter.ToString(
							UnitConverter.LogicalToEmu(effect.BlurRadius.Value, dpi)));
			}

			if ((Degree)null != effect.Direction)
			{
				this.Writer.Attrib("dir",
						TypeConverter.ToString(
							UnitConverter.DegreeToEmu(
								effect.Direction.Value)));
			}

			if (effect.Distance != null)
			{
				this.Writer.Attrib("dist",
						TypeConverter.ToString(
							UnitConverter.LogicalToEmu(effect.Distance.Value, dpi)));
			}

			// endA and endPos, like stA and stPos below, are ratios, and each is omitted
			// independently when unset.
			if (effect.EndAlpha != null)
			{
				this.Writer.Attrib("endA",
						TypeConverter.ToString(
							UnitConverter.RatioToEmu(
								(float)effect.EndAlpha)));
			}

			if (effect.EndPos != null)
			{
				this.Writer.Attrib("endPos",
						TypeConverter.ToString(
							UnitConverter.RatioToEmu(
								(float)effect.EndPos)));
			}

			// fadeDir is an angle and uses the same Degree null check as dir.
			if ((Degree)null != effect.FadeDirection)
			{
				this.Writer.Attrib("fadeDir",
						TypeConverter.ToString(
							UnitConverter.DegreeToEmu(
								effect.FadeDirection.Value)));
			}

			if ((Degree)null != effect.XSkew)
			{
				this.Writer.Attrib("kx",
						TypeConverter.ToString(
							UnitConverter.DegreeToEmu(
								effect.XSkew.Value)));
			}

			if ((Degree)null != effect.YSkew)
			{
				this.Writer.Attrib("ky",
						TypeConverter.ToString(
							UnitConverter.DegreeToEmu(
								effect.YSkew.Value)));
			}

			if (effect.RotationStyle != null)
			{
				this.Writer.Attrib("rotWithShape",
						TypeConverter.ToString(effect.RotationStyle.Value));
			}

			if (effect.StartAlpha != null)
			{
				this.Writer.Attrib("stA",
						TypeConverter.ToString(
								UnitConverter.RatioToEmu(
									(float)effect.StartAlpha)));
			}

			if (effect.StartPos != null)
			{
				this.Writer.Attrib("stPos",
						TypeConverter.ToString(
							UnitConverter.RatioToEmu(
								(float)effect.StartPos)));
			}

			if (effect.XScale != null)
			{
				this.Writer.Attrib("sx",
						TypeConverter.ToString(
							UnitConverter.RatioToEmu(
								(float)effect.XScale)));
			}

			if (effect.YScale != null)
			{
				this.Writer.Attrib("sy",
						TypeConverter.ToString(
							UnitConverter.RatioToEmu(
								(float)effect.YScale)));
			}

			this.Writer.EndElement();
		}

		/// <summary>
		/// rad is written unconditionally, so Radius is always converted with the dpi and always
		/// present in the softEdge element.
		/// </summary>
		void WriteSoftEdge(SoftEdge effect, int dpi)
		{
			if (effect == null)
			{
				return;
			}

			this.Writer.StartElement(this.DrawingMLPrefix, "softEdge");
			this.Writer.Attrib("rad",
					TypeConverter.ToString(
						UnitConverter.LogicalToEmu(effect.Radius, dpi)));

			this.Writer.EndElement();
		}
	}
}
