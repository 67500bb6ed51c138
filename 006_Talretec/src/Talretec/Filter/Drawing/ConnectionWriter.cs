/*
 * Writes a connector shape as a cxnSp element under the outer prefix. Write first emits the
 * non-visual block: cNvPr, then the connector's own cNvCxnSpPr with its locks and its start and
 * end links, then nvPr. After that it hands the shape properties to ShapePropertyWriter and the
 * style to StyleWriter, in that order. The fields carry the prefixes, relationship state, image
 * manager and dpi, which are passed on unchanged to ShapePropertyWriter.
 */
using System;
using System.Linq;
using Talretec.Base.Type;
using Talretec.IO;
using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing
{
	internal sealed class ConnectionWriter
	{
		private readonly XmlWriter writer;
		private readonly string prefix;
		private readonly string drawingMLPrefix;
		private readonly string relationPrefix;
		private readonly Relationships relationships;
		private readonly ImageSaveManager imageSaveManager;
		/// <summary>
		/// Read only to be forwarded to ShapePropertyWriter.
		/// </summary>
		private readonly int dpi;

		private XmlWriter Writer { get { return this.writer; } }

		private string Prefix { get { return this.prefix; } }

		private string DrawingMLPrefix { get { return this.drawingMLPrefix; } }

		private string RelationPrefix { get { return this.relationPrefix; } }

		private Relationships Relationships { get { return this.relationships; } }

		private ImageSaveManager ImageSaveManager { get { return this.imageSaveManager; } }

		private int Dpi { get { return this.dpi; } }

		/// <summary>
		/// Only writer and both prefixes are asserted non-null; relationPrefix, relationships and
		/// imageSaveManager are stored as given and only forwarded.
		/// </summary>
		private ConnectionWriter(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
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
			this.dpi = dpi;
		}

		public static ConnectionWriter Create(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
		{
			return new ConnectionWriter(writer, prefix, drawingMLPrefix, relationPrefix, relationships, imageSaveManager, dpi);
		}

		/// <summary>
		/// connection must be non-null. The calls below fix the child order as nvCxnSpPr, shape
		/// properties, then style, so reordering them changes the element order.
		/// </summary>
		public void Write(Talretec.Model.Drawing.Connection connection)
		{
			Debug.AssertThrow(connection != null, ErrorCode.NullArgument);

			Writer.StartElement(this.Prefix, "cxnSp");
			this.WriteNvCxnSpPr(connection);
			ShapePropertyWriter writer = ShapePropertyWriter.Create(Writer, Prefix, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager, Dpi);
			writer.Write(connection.ShapeProperty);
			StyleWriter.Write(Writer, Prefix, DrawingMLPrefix, connection.Style);
			Writer.EndElement(); // </p:cxnSp>
		}

		/// <summary>
		/// cNvCxnSpPr sits between the cNvPr and nvPr written by NvPrWriter.
		/// </summary>
		private void WriteNvCxnSpPr(Talretec.Model.Drawing.Connection connection)
		{
			Debug.AssertThrow(connection != null, ErrorCode.NullArgument);

			Writer.StartElement(Prefix, "nvCxnSpPr");
			NvPrWriter.WriteCNvPr(Writer, Prefix, connection);
			this.WriteCNvCxnSpPr(connection);
			NvPrWriter.WriteNvPr(Writer, Prefix, connection);
			Writer.EndElement(); // </p:nvCxnSpPr>
		}

		private void WriteCNvCxnSpPr(Talretec.Model.Drawing.Connection connection)
		{
			Debug.AssertThrow(connection != null, ErrorCode.NullArgument);

			Writer.StartElement(Prefix, "cNvCxnSpPr");
			// Locks come first inside cNvCxnSpPr, ahead of the stCxn and endCxn links.
			this.WriteLocks(connection.Locks);
			// stCxn is written before endCxn. Both are optional, and each writes the linked shape
			// id and its connection site index.
			if (connection.Start != null)
			{
				Writer.StartElement(DrawingMLPrefix, "stCxn", Attrib.Create("id", TypeConverter.ToString(connection.Start.Id)), Attrib.Create("idx", TypeConverter.ToString(connection.Start.Index)));
				Writer.EndElement(); // </a:stCxn>
			}
			if (connection.Last != null)
			{
				Writer.StartElement(DrawingMLPrefix, "endCxn", Attrib.Create("id", TypeConverter.ToString(connection.Last.Id)), Attrib.Create("idx", TypeConverter.ToString(connection.Last.Index)));
				Writer.EndElement(); // </a:endCxn>
			}
			Writer.EndElement(); // </p:cNvCxnSpPr>
		}

		/// <summary>
		/// A null lock set writes no element, and a non-null set with no flags writes an empty
		/// cxnSpLocks. Each flag that is set adds its attribute with the value true, and unset
		/// flags are omitted, so with only noMove and noRot set the element gets exactly those two
		/// attributes.
		/// </summary>
		private void WriteLocks(Flag<eLockType> locks)
		{
			if (locks == null) return;

			Writer.StartElement(DrawingMLPrefix, "cxnSpLocks");
			if (locks[eLockType.noAdjustHandles]) Writer.Attrib("noAdjustHandles", "true");
			if (locks[eLockType.noChangeArrowheads]) Writer.Attrib("noChangeArrowheads", "true");
			if (locks[eLockType.noChangeAspect]) Writer.Attrib("noChangeAspect", "true");
			if (locks[eLockType.noChangeShapeType]) Writer.Attrib("noChangeShapeType", "true");
			if (locks[eLockType.noEditPoints]) Writer.Attrib("noEditPoints", "true");
			if (locks[eLockType.noGrp]) Writer.Attrib("noGrp", "true");
			if (locks[eLockType.noMove]) Writer.Attrib("noMove", "true");
			if (locks[eLockType.noResize]) Writer.Attrib("noResize", "true");
			if (locks[eLockType.noRot]) Writer.Attrib("noRot", "true");
			if (locks[eLockType.noSelect]) Writer.Attrib("noSelect", "true");
			Writer.EndElement(); // </a:cxnSpLocks>
		}
	}
}
