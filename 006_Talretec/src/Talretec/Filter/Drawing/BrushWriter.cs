/*
 * Serializes a drawing Brush into DrawingML fill markup through the shared XmlWriter. Write
 * dispatches on the brush type to one private writer per fill kind. Each of those writers opens
 * one fill element, adds attributes and children only for the values that are set, and closes the
 * element again. Colors are passed to ColorWriter and image effects to EffectWriter. Offset
 * rectangles for gradient, source and fill areas share WriteOffsetRect. The relation prefix,
 * Relationships and ImageSaveManager are read only when an image fill is written.
 */
using System;
using Talretec.Base.Type;
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Office.Util;

namespace Talretec.Filter.Drawing
{
	public sealed class BrushWriter
	{
		private readonly XmlWriter writer;
		private readonly string prefix;
		private readonly string drawingMLPrefix;
		/// <summary>
		/// May be null when built through the three-argument Create; only the image path reads this
		/// field and the two below, and it asserts them non-null.
		/// </summary>
		private readonly string relationPrefix;
		private readonly Relationships relationships;
		private readonly ImageSaveManager imageSaveManager;

		private XmlWriter Writer { get { return this.writer; } }

		private string Prefix { get { return this.prefix; } }

		private string DrawingMLPrefix { get { return this.drawingMLPrefix; } }

		private string RelationPrefix { get { return this.relationPrefix; } }

		private Relationships Relationships { get { return this.relationships; } }

		private ImageSaveManager ImageSaveManager { get { return this.imageSaveManager; } }

		/// <summary>
		/// Only writer and both prefixes are asserted non-null here; the relation-related arguments
		/// are checked later, and only when an image brush is written.
		/// </summary>
		private BrushWriter(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager)
		{
			Debug.AssertThrow(writer != null, ErrorCode.NullArgument);
			Debug.AssertThrow(prefix != null, ErrorCode.NullArgument);
			Debug.AssertThrow(drawingMLPrefix != null, ErrorCode.NullArgument);

			this.writer = writer;
			this.prefix = prefix;
			this.drawingMLPrefix = drawingMLPrefix;
			this.relationPrefix = relationPrefix;
			this.relationships = relationships;
			this.imageSaveManager = imageSaveManager;
		}

		public static BrushWriter Create(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager)
		{
			return new BrushWriter(writer, prefix, drawingMLPrefix, relationPrefix, relationships, imageSaveManager);
		}

		/// <summary>
		/// Leaves the relation prefix, Relationships and ImageSaveManager null, so an image brush
		/// written from an instance made here fails the assertions in WriteImageBrush.
		/// </summary>
		public static BrushWriter Create(XmlWriter writer, string prefix, string drawingMLPrefix)
		{
			return new BrushWriter(writer, prefix, drawingMLPrefix, null, null, null);
		}

		/// <summary>
		/// A null brush writes nothing, as does a Type with no matching case. The as casts yield
		/// null when the object is not of the matching class, and each private writer then returns
		/// without output. dpi matters only for image brushes.
		/// </summary>
		public void Write(Brush brush, int dpi)
		{
			if (brush == null) return;

			switch (brush.Type)
			{
				case eBrushType.empty:
					this.WriteEmptyBrush();
					break;
				case eBrushType.gradient:
					this.WriteGradientBrush(brush as GradientBrush);
					break;
				case eBrushType.group:
					this.WriteGroupBrush();
					break;
				case eBrushType.hatch:
					this.WriteHatchBrush(brush as HatchBrush);
					break;
				case eBrushType.image:
					this.WriteImageBrush(brush as ImageBrush, dpi);
					break;
				case eBrushType.solid:
					this.WriteSolidBrush(brush as SolidBrush);
					break;
			}
		}

		private void WriteEmptyBrush()
		{
			Writer.StartElement(DrawingMLPrefix, "noFill");
			Writer.EndElement(); // </a:noFill>
		}

		private void WriteGradientBrush(GradientBrush brush)
		{
			if (brush == null) return;

			Writer.StartElement(DrawingMLPrefix, "gradFill");
			if (brush.TileStyle != null)
			{
				// A gradient's tile style must not be stretch; only the remaining styles may
				// become the flip attribute.
				Debug.AssertThrow(brush.TileStyle != eTileStyle.stretch, ErrorCode.InvalidArgument);
				Writer.Attrib("flip", TypeConverter.ToString(brush.TileStyle.Value));
			}
			if (brush.RotationStyle != null)
				Writer.Attrib("rotWithShape", TypeConverter.ToString(brush.RotationStyle.Value));

			if (brush.Stops != null)
			{
				// A stop list, when present, needs at least two stops. For three stops, gsLst gets
				// three gs children in collection order, each with a RatioToEmu-scaled position
				// and one color child.
				Debug.AssertThrow(brush.Stops.Count >= 2, ErrorCode.OutOfRange);
				Writer.StartElement(DrawingMLPrefix, "gsLst");
				foreach (Stop item in brush.Stops.Collection)
				{
					Writer.StartElement(DrawingMLPrefix, "gs");
					Writer.Attrib("pos", TypeConverter.ToString(UnitConverter.RatioToEmu(item.Pos)));
					ColorWriter.Write(Writer, this.DrawingMLPrefix, item.Color);
					Writer.EndElement(); // </a:gs>
				}
				Writer.EndElement(); // </a:gsLst>
			}
			if (brush.Style != null)
			{
				// linear writes lin with an optional angle and scaled flag; any other style value
				// becomes a path element whose path attribute is the converted style, with an
				// optional fillToRect inside.
				if (brush.Style == eGradientStyle.linear)
				{
					Writer.StartElement(DrawingMLPrefix, "lin");
					if (brush.Angle != null)
						Writer.Attrib("ang", TypeConverter.ToString(UnitConverter.DegreeToEmu(brush.Angle.Value)));
					if (brush.Scaled != null)
						Writer.Attrib("scaled", TypeConverter.ToString(brush.Scaled.Value));
					Writer.EndElement(); // </a:lin>
				}
				else
				{
					Writer.StartElement(DrawingMLPrefix, "path");
					Writer.Attrib("path", TypeConverter.ToString(brush.Style.Value));
					if (brush.FillRect != null)
						this.WriteOffsetRect(brush.FillRect, "fillToRect");
					Writer.EndElement(); // </a:path>
				}
			}
			// tileRect is written last, after gsLst and lin or path, matching the child order
			// DrawingML expects inside gradFill.
			if (brush.TileRect != null)
				this.WriteOffsetRect(brush.TileRect, "tileRect");
			Writer.EndElement(); // </a:gradFill>
		}

		/// <summary>
		/// b, l, r and t appear only for sides that are set, each cast to float and scaled by
		/// RatioToEmu. The element name must be non-empty, and a null rect writes nothing.
		/// </summary>
		private void WriteOffsetRect(OffsetRect rect, string elementName)
		{
			Debug.AssertThrow(elementName != null && elementName != "", ErrorCode.InvalidArgument);

			if (rect == null) return;

			Writer.StartElement(DrawingMLPrefix, elementName);
			if (rect.Bottom != null)
				Writer.Attrib("b", TypeConverter.ToString(UnitConverter.RatioToEmu((float)rect.Bottom.Value)));
			if (rect.Left != null)
				Writer.Attrib("l", TypeConverter.ToString(UnitConverter.RatioToEmu((float)rect.Left.Value)));
			if (rect.Right != null)
				Writer.Attrib("r", TypeConverter.ToString(UnitConverter.RatioToEmu((float)rect.Right.Value)));
			if (rect.Top != null)
				Writer.Attrib("t", TypeConverter.ToString(UnitConverter.RatioToEmu((float)rect.Top.Value)));
			Writer.EndElement(); // </a:elementName>
		}

		private void WriteGroupBrush()
		{
			Writer.StartElement(DrawingMLPrefix, "grpFill");
			Writer.EndElement(); // </a:grpFill>
		}

		private void WriteHatchBrush(HatchBrush brush)
		{
			if (brush == null) return;

			Writer.StartElement(DrawingMLPrefix, "pattFill");
			// prst is omitted when no style is set; fgClr always precedes bgClr, and each is
			// written only when its color exists.
			if (brush.Style != null)
				Writer.Attrib("prst", TypeConverter.ToString(brush.Style.Value));
			if (brush.ForeColor != null)
			{
				Writer.StartElement(DrawingMLPrefix, "fgClr");
				ColorWriter.Write(Writer, this.DrawingMLPrefix, brush.ForeColor);
				Writer.EndElement(); // </a:fgClr>
			}
			if (brush.BackColor != null)
			{
				Writer.StartElement(DrawingMLPrefix, "bgClr");
				ColorWriter.Write(Writer, this.DrawingMLPrefix, brush.BackColor);
				Writer.EndElement(); // </a:bgClr>
			}
			Writer.EndElement(); // </a:pattFill>
		}

		private void WriteImageBrush(ImageBrush brush, int dpi)
		{
			if (brush == null) return;

			Debug.AssertThrow(this.RelationPrefix != null, ErrorCode.NullArgument);
			Debug.AssertThrow(this.Relationships != null, ErrorCode.NullArgument);
			Debug.AssertThrow(this.ImageSaveManager != null, ErrorCode.NullArgument);

			// Unlike every other fill here, blipFill takes the outer Prefix instead of the
			// DrawingML prefix.
			Writer.StartElement(this.Prefix, "blipFill");
			if (brush.Dpi != null)
				Writer.Attrib("dpi", TypeConverter.ToString(brush.Dpi.Value));
			if (brush.RotationStyle != null)
				Writer.Attrib("rotWithShape", TypeConverter.ToString(brush.RotationStyle.Value));

			if (brush.ImageSource != null)
			{
				Writer.StartElement(DrawingMLPrefix, "blip");
				if (brush.State != null)
					Writer.Attrib("cstate", TypeConverter.ToString(brush.State.Value));
				// Either branch adds the image source to Relationships as an image relationship
				// and writes the returned id as an rId string; Embed only chooses between the
				// embed and link attribute names.
				if (brush.ImageSource.Embed)
					Writer.Attrib(RelationPrefix, "embed", TypeConverter.ToRId(Relationships.Add(RelationshipType.Image, brush.ImageSource, ImageTargetCreator.Create(ImageSaveManager))));
				else
					Writer.Attrib(RelationPrefix, "link", TypeConverter.ToRId(Relationships.Add(RelationshipType.Image, brush.ImageSource, ImageTargetCreator.Create(ImageSaveManager))));

				// Effects are nested inside blip, so a brush without an ImageSource writes no
				// image effects.
				EffectWriter writer = EffectWriter.Create(Writer, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager);
				writer.WriteImageEffects(brush.ImageEffects, dpi);

				Writer.EndElement(); // </a:blip>
			}
			if (brush.SrcRect != null)
				this.WriteOffsetRect(brush.SrcRect, "srcRect");

			// stretch writes a stretch element with an optional fillRect; any other style writes
			// tile, whose scales go through RatioToEmu and whose offsets are converted from
			// logical units at the given dpi.
			if (brush.Style != null)
			{
				if (brush.Style == eTileStyle.stretch)
				{
					Writer.StartElement(DrawingMLPrefix, "stretch");
					if (brush.FillRect != null)
						this.WriteOffsetRect(brush.FillRect, "fillRect");
					Writer.EndElement(); // </a:stretch>
				}
				else
				{
					Writer.StartElement(DrawingMLPrefix, "tile");
					if (brush.TileAlign != null)
						Writer.Attrib("algn", TypeConverter.ToString(brush.TileAlign.Value));
					if (brush.Style != null)
						Writer.Attrib("flip", TypeConverter.ToString(brush.Style.Value));
					if (brush.TileXScale != null)
						Writer.Attrib("sx", TypeConverter.ToString(UnitConverter.RatioToEmu((float)brush.TileXScale.Value)));
					if (brush.TileYScale != null)
						Writer.Attrib("sy", TypeConverter.ToString(UnitConverter.RatioToEmu((float)brush.TileYScale.Value)));
					if (brush.TileXOffset != null)
						Writer.Attrib("tx", TypeConverter.ToString(UnitConverter.LogicalToEmu(brush.TileXOffset.Value, dpi)));
					if (brush.TileYOffset != null)
						Writer.Attrib("ty", TypeConverter.ToString(UnitConverter.LogicalToEmu(brush.TileYOffset.Value, dpi)));
					Writer.EndElement(); // </a:tile>
				}
			}
			Writer.EndElement(); // </a:blipFill>
		}

		private void WriteSolidBrush(SolidBrush brush)
		{
			if (brush == null) return;

			// solidFill is written even when Color is null, leaving the element empty.
			Writer.StartElement(DrawingMLPrefix, "solidFill");
			if (brush.Color != null)
				ColorWriter.Write(Writer, DrawingMLPrefix, brush.Color);
			Writer.EndElement(); // </a:solidFill>
		}
	}
}
