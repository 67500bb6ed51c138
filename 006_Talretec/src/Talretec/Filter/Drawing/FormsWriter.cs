/*
 * Writes a sequence of drawing forms as an spTree element. FormsWriter.Write emits a fixed group
 * header with a constant id, an empty name and an all-zero transform, then hands the form list to
 * FormCollectionWriter. FormCollectionWriter picks a picture, connection, shape or group writer
 * for each item by its runtime type, forwarding the same prefixes, relationships, image manager
 * and dpi. The spTree element is closed only after every form has been written.
 */
using Talretec.Base.Type;
using Talretec.IO;
using Talretec.Model.Drawing;

using GroupType = Talretec.Model.Drawing.Group;

namespace Talretec.Filter.Drawing
{
	/// <summary>
	/// 범용 입력 서식 입력자입니다.
	/// </summary>
	internal static class FormCollectionWriter
	{
		/// <summary>
		/// Forms are written in list order. A null list makes the foreach throw a
		/// NullReferenceException.
		/// </summary>
		public static void Write(XmlWriter writer, string prefix,
				string drawingMLPrefix, string relationPrefix,
				Relationships relationships,
				ImageSaveManager imageSaveManager,
				int dpi, List<Form> collection)
		{
			foreach (Form iter in collection)
			{
				// The type tests run in this order and the first match wins, so a form matching
				// several tests is written only by the earliest writer. A form matching none of
				// them is skipped without output.
				if (iter is Picture)
				{
					// A new writer is created for each form; all of them share the same XmlWriter
					// and relationships.
					PictureWriter pictureWriter = PictureWriter.Create(
							writer, prefix, drawingMLPrefix, relationPrefix,
							relationships, imageSaveManager, dpi);

					pictureWriter.Write(iter as Picture);
				}
				else if (iter is Connection)
				{
					ConnectionWriter connectionWriter = ConnectionWriter.Create(
							writer, prefix, drawingMLPrefix, relationPrefix,
							relationships, imageSaveManager, dpi);

					connectionWriter.Write(iter as Connection);
				}
				else if (iter is Shape)
				{
					ShapeWriter shapeWriter = ShapeWriter.Create(
							writer, prefix, drawingMLPrefix, relationPrefix,
							relationships, imageSaveManager, dpi);

					shapeWriter.Write(iter as Shape);
				}
				else if (iter is GroupType)
				{
					GroupWriter groupWriter = GroupWriter.Create(
							writer, prefix, drawingMLPrefix, relationPrefix,
							relationships, imageSaveManager, dpi);

					groupWriter.Write(iter as GroupType);
				}
			}
		}
	}

	/// <summary>
	/// 입력 서식 입력자입니다.
	/// </summary>
	public sealed class FormsWriter
	{
		private readonly Talretec.IO.XmlWriter writer;
		private readonly string prefix;
		private readonly string drawingMLPrefix;
		private readonly string relationPrefix;

		private readonly Relationships relationships;
		private readonly ImageSaveManager imageSaveManager;

		/// <summary>
		/// Output dpi, forwarded to the transform writer and to every form writer; it is not
		/// checked here.
		/// </summary>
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

		private FormsWriter(XmlWriter writer, string prefix,
				string drawingMLPrefix, string relationPrefix,
				Relationships relationships,
				ImageSaveManager imageSaveManager, int dpi)
		{
			// Reference arguments are asserted non-null, while dpi is accepted as given.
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


		/// <summary>
		/// 	생성합니다.
		/// </summary>
		/// <param name="writer">
		/// 	writer입니다.
		/// </param>
		/// <param name="prefix">
		/// 	prefix입니다.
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
		/// <param name="dpi">
		/// 	dpi입니다.
		/// </param>
		/// <returns>
		/// 	생성된 <see cref="FormsWriter" />입니다.
		/// </returns>
		public static FormsWriter Create(XmlWriter writer, string prefix,
				string drawingMLPrefix, string relationPrefix,
				Relationships relationships,
				ImageSaveManager imageSaveManager, int dpi)
		{
			return new FormsWriter(writer, prefix, drawingMLPrefix, relationPrefix,
				relationships, imageSaveManager, dpi);
		}


		/// <summary>
		/// 	작성합니다.
		/// </summary>
		/// <param name="forms">
		/// 	forms입니다.
		/// </param>
		public void Write(Forms forms)
		{
			// forms must be non-null; its Collection is passed on without a further check.
			Debug.AssertThrow(forms != null);

			// spTree
			this.Writer.StartElement(this.Prefix, "spTree");

			// nvGrpSpPr
			this.Writer.StartElement(this.Prefix, "nvGrpSpPr");
			{
				// cNvPr
				this.Writer.StartElement(this.Prefix, "cNvPr",
						Attrib.Create("id", "1"), Attrib.Create("name", ""));
				this.Writer.EndElement();

				// cNvGrpSpPr
				this.Writer.StartElement(this.Prefix, "cNvGrpSpPr");
				this.Writer.EndElement();

				// nvPr
				this.Writer.StartElement(this.Prefix, "nvPr");
				this.Writer.EndElement();
			}
			this.Writer.EndElement();

			// grpSpPr
			this.Writer.StartElement(this.Prefix, "grpSpPr");
			{
				// An all-zero rect, combined with a zero child offset and zero child extents,
				// gives the tree's group a zero-size transform.
				Transformation trans = Transformation.Create();
				trans.Rect = Rect.Create(0, 0, 0, 0);


				TransformWriter.Write(this.Writer, this.DrawingMLPrefix,
						trans, Talretec.Base.Type.Point.Create(0, 0),
						Talretec.Base.Type.Size.Create(0, 0), this.Dpi);
			}
			this.Writer.EndElement();

			FormCollectionWriter.Write(this.Writer,
					this.Prefix, this.DrawingMLPrefix,
					this.RelationPrefix, this.Relationships,
					this.ImageSaveManager, this.Dpi,
					forms.Collection);

			// Closes spTree, which stays open across the header and all forms written above.
			this.Writer.EndElement();
		}
	}
}
