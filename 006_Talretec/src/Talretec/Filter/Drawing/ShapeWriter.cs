/*
 * Turns a Shape model into an sp element. Write adds the optional useBgFill attribute and then
 * writes three parts in order. First comes nvSpPr (cNvPr, cNvSpPr with the lock flags, nvPr). Next
 * comes spPr, through a ShapePropertyWriter built from this instance's settings. Last comes the
 * optional style, through StyleWriter. The relation prefix, relationships, image save manager and
 * Dpi are used here only to pass them on to ShapePropertyWriter.
 */
using Talretec.Base.Type;
using Talretec.IO;
using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing
{
    /// <summary>
    /// Shape 요소를 작성한다.
    /// </summary>
    internal sealed class ShapeWriter
    {
        #region Writers

        XmlWriter Writer { get { return writer; } }
        string Prefix { get { return prefix; } }
        string DrawingMLPrefix { get { return drawingMLPrefix; } }
        string RelationPrefix { get { return relationPrefix; } }
        Relationships Relationships { get { return relationships; } }
        ImageSaveManager ImageSaveManager { get { return imageSaveManager; } }
        int Dpi { get { return dpi; } }

        #endregion // Writers

        #region MemberVariables

        private readonly XmlWriter writer;
        private readonly string prefix;
        private readonly string drawingMLPrefix;
        private readonly string relationPrefix;
        private readonly Relationships relationships;
        private readonly ImageSaveManager imageSaveManager;
        private readonly int dpi;

        #endregion // MemberVariables

        #region ConstructAndDestruct

        /// <summary>
        /// Only writer, prefix and drawingMLPrefix are asserted here. relationPrefix, relationships
        /// and imageSaveManager can be stored as null, but ShapePropertyWriter asserts them
        /// non-null, so a null one fails once Write reaches spPr.
        /// </summary>
        private ShapeWriter(
            XmlWriter writer,
            string prefix,
            string drawingMLPrefix,
            string relationPrefix,
            Relationships relationships,
            ImageSaveManager imageSaveManager,
            int dpi)
        {
            Debug.AssertThrow(writer != null, ErrorCode.InvalidLogic);
            Debug.AssertThrow(prefix != null, ErrorCode.InvalidLogic);
            Debug.AssertThrow(drawingMLPrefix != null, ErrorCode.InvalidLogic);

            this.writer = writer;
            this.prefix = prefix;
            this.drawingMLPrefix = drawingMLPrefix;
            this.relationPrefix = relationPrefix;
            this.relationships = relationships;
            this.imageSaveManager = imageSaveManager;
            this.dpi = dpi;
        }

        #endregion // ConstructAndDestruct

        #region PublicMethods

        /// <summary>
        /// Passes its arguments unchanged to the private constructor.
        /// </summary>
        public static ShapeWriter Create(
            XmlWriter writer,
            string prefix,
            string drawingMLPrefix,
            string relationPrefix,
            Relationships relationships,
            ImageSaveManager imageSaveManager,
            int dpi)
        {
            return new ShapeWriter(
                       writer,
                       prefix,
                       drawingMLPrefix,
                       relationPrefix,
                       relationships,
                       imageSaveManager,
                       dpi
                       );
        }

        /// <summary>
        /// shape must be non-null, and so must shape.ShapeProperty, because
        /// ShapePropertyWriter.Write asserts it. A null Style just writes no style element.
        /// useBgFill is added before nvSpPr opens so that it stays on sp.
        /// </summary>
        public void Write(Shape shape)
        {
            Debug.AssertThrow(shape != null, ErrorCode.InvalidLogic);

            Writer.StartElement(Prefix, "sp");

            if (shape.UseBackgroundFill != null)
            {
                Writer.Attrib("useBgFill", TypeConverter.ToString(shape.UseBackgroundFill.Value));
            }

            WriteNvSpPr(shape);

            // A new ShapePropertyWriter is built per shape with this writer's Prefix,
            // DrawingMLPrefix and Dpi, so spPr is written in the same namespaces and at the same
            // resolution.
            ShapePropertyWriter shapeProperty = ShapePropertyWriter.Create(
                                                    Writer,
                                                    Prefix,
                                                    DrawingMLPrefix,
                                                    RelationPrefix,
                                                    Relationships,
                                                    ImageSaveManager,
                                                    Dpi);
            shapeProperty.Write(shape.ShapeProperty);

            StyleWriter.Write(Writer, Prefix, DrawingMLPrefix, shape.Style);

            Writer.EndElement();
        }

        #endregion // PublicMethods

        #region PrivateMethods

        /// <summary>
        /// The children come in the order cNvPr, cNvSpPr, nvPr. NvPrWriter supplies the two shared
        /// parts, and only cNvSpPr is written here.
        /// </summary>
        private void WriteNvSpPr(Shape shape)
        {
            Debug.AssertThrow(shape != null, ErrorCode.InvalidLogic);

            Writer.StartElement(Prefix, "nvSpPr");
            NvPrWriter.WriteCNvPr(Writer, Prefix, shape);
            WriteCNvSpPr(shape);
            NvPrWriter.WriteNvPr(Writer, Prefix, shape);
            Writer.EndElement();
        }

        private void WriteCNvSpPr(Shape shape)
        {
            Debug.AssertThrow(shape != null, ErrorCode.InvalidLogic);

            Writer.StartElement(Prefix, "cNvSpPr");

            // txBox is added before WriteLocks opens spLocks, so the attribute lands on cNvSpPr.
            if (shape.TxBox != null)
            {
                Writer.Attrib("txBox", TypeConverter.ToString(shape.TxBox.Value));
            }

            WriteLocks(shape.Locks);

            Writer.EndElement();
        }

        /// <summary>
        /// Null locks write nothing. Otherwise spLocks is written under DrawingMLPrefix, not
        /// Prefix. Each lock becomes an attribute with value true only when its flag compares equal
        /// to true, so false or unset flags are left out. A Flag with no lock set still gives an
        /// empty spLocks. For example, with noMove and noRot set, the output is spLocks with
        /// noMove="true" and noRot="true".
        /// </summary>
        private void WriteLocks(Flag<eLockType> locks)
        {
            if (locks == null)
            {
                return;
            }

            Writer.StartElement(DrawingMLPrefix, "spLocks");

            if (locks[eLockType.noAdjustHandles] == true)
            {
                Writer.Attrib("noAdjustHandles", "true");
            }

            if (locks[eLockType.noChangeArrowheads] == true)
            {
                Writer.Attrib("noChangeArrowheads", "true");
            }

            if (locks[eLockType.noChangeAspect] == true)
            {
                Writer.Attrib("noChangeAspect", "true");
            }

            if (locks[eLockType.noChangeShapeType] == true)
            {
                Writer.Attrib("noChangeShapeType", "true");
            }

            if (locks[eLockType.noEditPoints] == true)
            {
                Writer.Attrib("noEditPoints", "true");
            }

            if (locks[eLockType.noGrp] == true)
            {
                Writer.Attrib("noGrp", "true");
            }

            if (locks[eLockType.noMove] == true)
            {
                Writer.Attrib("noMove", "true");
            }

            if (locks[eLockType.noResize] == true)
            {
                Writer.Attrib("noResize", "true");
            }

            if (locks[eLockType.noRot] == true)
            {
                Writer.Attrib("noRot", "true");
            }

            if (locks[eLockType.noSelect] == true)
            {
                Writer.Attrib("noSelect", "true");
            }

            if (locks[eLockType.noTextEdit] == true)
            {
                Writer.Attrib("noTextEdit", "true");
            }

            Writer.EndElement();
        }

        #endregion // PrivateMethods
    }
}
