/*
 * Writes a group's shape properties as a grpSpPr element. It writes an optional bwMode attribute,
 * then the transform with the group's child offset and extents, then the brush and the effect
 * list, in that order. Each call creates a new BrushWriter and a new EffectWriter, forwarding its
 * prefixes, relationships, image manager and dpi to them.
 */
using Talretec.Base.Type;
using Talretec.IO;
using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing
{
	/// <summary>
	/// 그룹 서식 속성 입력자입니다.
	/// </summary>
	internal sealed class GroupShapePropertyWriter
	{
		private readonly Talretec.IO.XmlWriter writer;
		private readonly string prefix;
		private readonly string drawingMLPrefix;
		private readonly string relationPrefix;

		private readonly Relationships relationships;
		private readonly ImageSaveManager imageSaveManager;

		private readonly int dpi;

		private XmlWriter Writer =>
			writer;

		private string Prefix =>
			prefix;

		private string DrawingMLPrefix =>
			drawingMLPrefix;

		private string RelationPrefix =>
			relationPrefix;

		private Relationships Relationships =>
			relationships;

		private ImageSaveManager ImageSaveManager =>
			imageSaveManager;

		private int Dpi =>
			dpi;

		private GroupShapePropertyWriter(XmlWriter writer, string prefix,
				string drawingMLPrefix, string relationPrefix,
				Relationships relationships,
				ImageSaveManager imageSaveManager, int dpi)
		{
			Debug.AssertThrow(writer != null);
			Debug.AssertThrow(prefix != null);
			Debug.AssertThrow(drawingMLPrefix != null);
			Debug.AssertThrow(relationPrefix != null);
			Debug.AssertThrow(relationships != null);
			Debug.AssertThrow(imageSaveManager != null);

			this.writer = writer;
			this.prefix = prefix;
			this.drawingMLPrefix = drawingMLPrefix;
			this.relationPrefix = relationPrefix;
			this.relationships = relationships;
			this.imageSaveManager = imageSaveManager;
			this.dpi = dpi;
		}


		public static GroupShapePropertyWriter Create(XmlWriter writer,
				string prefix, string drawingMLPrefix, string relationPrefix,
				Relationships relationships,
				ImageSaveManager imageSaveManager, int dpi)
		{
			return new GroupShapePropertyWriter(writer, prefix, drawingMLPrefix,
					relationPrefix, relationships, imageSaveManager, dpi);
		}

		public void Write(GroupShapeProperty sp)
		{
			// sp must be non-null. bwMode is written before any child because attributes belong to
			// the grpSpPr start tag.
			Debug.AssertThrow(sp != null);

			// grpSpPr
			this.Writer.StartElement(this.Prefix, "grpSpPr");

			if (sp.BWMode != null)
			{
				this.Writer.Attrib("bwMode",
						TypeConverter.ToString(sp.BWMode.Value));
			}

			// The group's own child offset and extents are passed alongside its transform, whereas
			// FormsWriter passes zeros for the tree's group.
			TransformWriter.Write(this.Writer, this.DrawingMLPrefix,
					sp.Transformation, sp.ChildOffset,
					sp.ChildExtents, this.Dpi);

			BrushWriter brushWriter = BrushWriter.Create(this.Writer,
					this.DrawingMLPrefix, this.DrawingMLPrefix,
					this.RelationPrefix, this.Relationships,
					this.ImageSaveManager);
			brushWriter.Write(sp.Brush, this.Dpi);

			// EffectWriter is given the DrawingML prefix, not this writer's own prefix. A null
			// Effects writes no effectLst at all.
			EffectWriter effectWriter = EffectWriter.Create(this.Writer,
					this.DrawingMLPrefix, this.RelationPrefix,
					this.Relationships, this.ImageSaveManager);
			effectWriter.WriteEffects(sp.Effects, this.Dpi);

			this.Writer.EndElement();    // grpSpPr
		}

	}
}
