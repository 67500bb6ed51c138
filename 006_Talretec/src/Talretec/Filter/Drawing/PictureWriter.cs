/*
 * Serializes a Picture into a pic element under the caller's prefix in four blocks: the non-visual
 * properties, the image fill, the shape properties and the style. The image fill goes through
 * BrushWriter together with relationPrefix, the relationship list and the image name registry. The
 * same shared objects and dpi are also forwarded to ShapePropertyWriter. The non-visual block
 * reuses NvPrWriter for cNvPr and nvPr and adds a picture-specific cNvPicPr carrying the resize
 * preference and the lock flags.
 */
using System;

namespace Talretec.Filter.Drawing
{
    internal sealed class PictureWriter
    {
        // ------------------------------------------------------------------
        #region static 변수.
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 변수.
        private readonly Talretec.IO.XmlWriter writer;
        /// <summary>
        /// Prefix for pic and its non-visual elements; picLocks is written under drawingMLPrefix
        /// instead.
        /// </summary>
        private readonly string prefix;
        private readonly string drawingMLPrefix;
        /// <summary>
        /// These three are stored without a null check and are not read in this class except to
        /// forward them to BrushWriter and ShapePropertyWriter.
        /// </summary>
        private readonly string relationPrefix;
        private readonly Relationships relationships;
        private readonly ImageSaveManager imageSaveManager;
        /// <summary>
        /// Forwarded to BrushWriter for the image and to ShapePropertyWriter; no conversion happens
        /// in this class.
        /// </summary>
        private readonly int dpi;
        #endregion
        // ------------------------------------------------------------------
        #region 프로퍼티.
        private Talretec.IO.XmlWriter Writer
        {
            get
            {
                return this.writer;
            }
        }

        private string Prefix
        {
            get
            {
                return this.prefix;
            }
        }

        private string DrawingMLPrefix
        {
            get
            {
                return this.drawingMLPrefix;
            }
        }

        private string RelationPrefix
        {
            get
            {
                return this.relationPrefix;
            }
        }

        private Relationships Relationships
        {
            get
            {
                return this.relationships;
            }
        }

        private ImageSaveManager ImageSaveManager
        {
            get
            {
                return this.imageSaveManager;
            }
        }

        private int Dpi
        {
            get
            {
                return this.dpi;
            }
        }
        #endregion
        // ------------------------------------------------------------------
        #region 정보.
        #endregion
        // ------------------------------------------------------------------
        #region 생성자 & 삭제자.
        private PictureWriter(Talretec.IO.XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
        {
            // Only the writer and the two prefixes must be non-null.
            Talretec.Base.Type.Debug.AssertThrow(writer != null, Talretec.Base.Type.ErrorCode.InvalidArgument);
            Talretec.Base.Type.Debug.AssertThrow(prefix != null, Talretec.Base.Type.ErrorCode.InvalidArgument);
            Talretec.Base.Type.Debug.AssertThrow(drawingMLPrefix != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            this.writer = writer;
            this.prefix = prefix;
            this.drawingMLPrefix = drawingMLPrefix;
            this.relationPrefix = relationPrefix;
            this.relationships = relationships;
            this.imageSaveManager = imageSaveManager;
            this.dpi = dpi;
        }
        #endregion
        // ------------------------------------------------------------------
        #region static 메서드.
        public static PictureWriter Create(Talretec.IO.XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
        {
            return new PictureWriter(writer, prefix, drawingMLPrefix, relationPrefix, relationships, imageSaveManager, dpi);
        }
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 메서드.
        public void Write(Talretec.Model.Drawing.Picture picture)
        {
            // pic

            Talretec.Base.Type.Debug.AssertThrow(picture != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            // Children of pic are written in a fixed order: nvPicPr, image fill, shape properties,
            // style. The image fill uses the BrushWriter overload that also takes relationPrefix,
            // relationships and the image manager, with Prefix rather than DrawingMLPrefix as its
            // first prefix. StyleWriter receives only the writer and the two prefixes, not the
            // relationships or dpi.
            this.Writer.StartElement(this.Prefix, "pic");
            {
                // nvPicPr
                this.WriteNvPicPr(picture);

                // brush fill
                BrushWriter.Create(this.Writer, this.Prefix, this.DrawingMLPrefix, this.RelationPrefix, this.Relationships, this.ImageSaveManager).Write(picture.Image, this.Dpi);

                // shape property
                ShapePropertyWriter.Create(this.Writer, this.Prefix, this.DrawingMLPrefix, this.RelationPrefix, this.Relationships, this.ImageSaveManager, this.Dpi).Write(picture.ShapeProperty);

                // style
                StyleWriter.Write(this.Writer, this.Prefix, this.DrawingMLPrefix, picture.Style);
            }
            this.Writer.EndElement();
        }

        /// <summary>
        /// Emits nvPicPr as cNvPr, cNvPicPr, nvPr; the NvPrWriter helpers accept the Picture as a
        /// Form, so id, name, descr and hidden come from the same code the group writer uses.
        /// </summary>
        private void WriteNvPicPr(Talretec.Model.Drawing.Picture picture)
        {
            // nvPicPr

            Talretec.Base.Type.Debug.AssertThrow(picture != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            this.Writer.StartElement(this.Prefix, "nvPicPr");
            {
                NvPrWriter.WriteCNvPr(this.Writer, this.Prefix, picture);

                this.WriteCNvPicPr(picture);

                NvPrWriter.WriteNvPr(this.Writer, this.Prefix, picture);
            }
            this.Writer.EndElement();
        }

        private void WriteCNvPicPr(Talretec.Model.Drawing.Picture picture)
        {
            // 순서 중요.
            Talretec.Base.Type.Debug.AssertThrow(picture != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            // preferRelativeResize is written unqualified and only when RelativeSize
            // is set; it is written before picLocks so attributes come before the child element.
            this.Writer.StartElement(this.Prefix, "cNvPicPr");
            {
                if (picture.RelativeSize != null)
                    this.Writer.Attrib("preferRelativeResize", TypeConverter.ToString(picture.RelativeSize.Value));

                this.WriteLocks(picture.Locks);
            }
            this.Writer.EndElement();
        }

        /// <summary>
        /// Maps lock flags to picLocks attributes, each written as "true" only when its flag
        /// compares equal to true; clear flags leave no attribute. For example, noCrop and noSelect
        /// set give picLocks noCrop="true" noSelect="true", and a set with no true flag still
        /// writes an empty picLocks.
        /// </summary>
        private void WriteLocks(Talretec.Base.Type.Flag<Talretec.Model.Drawing.eLockType> locks)
        {
            // A null lock set writes no picLocks; cNvPicPr is still written.
            if (locks == null)
                return;

            this.Writer.StartElement(this.DrawingMLPrefix, "picLocks");
            {
                // This list checks eleven lock types, including picture-only ones such as noCrop,
                // and does not check noUngrp, which GroupWriter does; flags outside the list
                // produce nothing.
                if (locks[Talretec.Model.Drawing.eLockType.noAdjustHandles] == true)
                    this.Writer.Attrib("noAdjustHandles", "true");
                if (locks[Talretec.Model.Drawing.eLockType.noChangeArrowheads] == true)
                    this.Writer.Attrib("noChangeArrowheads", "true");
                if (locks[Talretec.Model.Drawing.eLockType.noChangeAspect] == true)
                    this.Writer.Attrib("noChangeAspect", "true");
                if (locks[Talretec.Model.Drawing.eLockType.noChangeShapeType] == true)
                    this.Writer.Attrib("noChangeShapeType", "true");
                if (locks[Talretec.Model.Drawing.eLockType.noCrop] == true)
                    this.Writer.Attrib("noCrop", "true");
                if (locks[Talretec.Model.Drawing.eLockType.noEditPoints] == true)
                    this.Writer.Attrib("noEditPoints", "true");
                if (locks[Talretec.Model.Drawing.eLockType.noGrp] == true)
                    this.Writer.Attrib("noGrp", "true");
                if (locks[Talretec.Model.Drawing.eLockType.noMove] == true)
                    this.Writer.Attrib("noMove", "true");
                if (locks[Talretec.Model.Drawing.eLockType.noResize] == true)
                    this.Writer.Attrib("noResize", "true");
                if (locks[Talretec.Model.Drawing.eLockType.noRot] == true)
                    this.Writer.Attrib("noRot", "true");
                if (locks[Talretec.Model.Drawing.eLockType.noSelect] == true)
                    this.Writer.Attrib("noSelect", "true");
            }
            this.Writer.EndElement();
        }
        #endregion
        // ------------------------------------------------------------------
        #region event 처리부.
        #endregion
        // ------------------------------------------------------------------
    }
}
