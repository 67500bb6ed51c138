/*
 * Serializes a drawing Group into a grpSp element under the caller's prefix. Write emits the
 * non-visual block first, which is cNvPr and nvPr from NvPrWriter around a cNvGrpSpPr holding
 * optional lock flags. It then hands the group's shape properties to GroupShapePropertyWriter and
 * its child forms to FormCollectionWriter. All seven constructor values are kept unchanged and
 * forwarded to both of those writers, so the relationship list, image name registry and dpi are
 * shared with whatever they write. The children come out in this order because each block is
 * written in sequence inside the one open grpSp element.
 */
using System;

namespace Talretec.Filter.Drawing
{
    internal sealed class GroupWriter
    {
        // ------------------------------------------------------------------
        #region static 변수.
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 변수.
        private readonly Talretec.IO.XmlWriter writer;
        /// <summary>
        /// Prefix for the grpSp, nvGrpSpPr and cNvGrpSpPr elements; the lock element is written
        /// under drawingMLPrefix instead.
        /// </summary>
        private readonly string prefix;
        private readonly string drawingMLPrefix;
        /// <summary>
        /// relationPrefix, relationships and imageSaveManager are neither null-checked nor read in
        /// this class; they are only forwarded to the shape property and form collection writers.
        /// </summary>
        private readonly string relationPrefix;
        private readonly Relationships relationships;
        private readonly ImageSaveManager imageSaveManager;
        /// <summary>
        /// Resolution handed unchanged to the nested writers; this class does no unit conversion
        /// itself.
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
        private GroupWriter(Talretec.IO.XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
        {
            // Only the writer and the two prefixes are checked; the other four arguments are
            // stored exactly as given.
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
        public static GroupWriter Create(Talretec.IO.XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
        {
            // The constructor is private, so Create is the only way to obtain an instance.
            return new GroupWriter(writer, prefix, drawingMLPrefix, relationPrefix, relationships, imageSaveManager, dpi);
        }
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 메서드.
        public void Write(Talretec.Model.Drawing.Group group)
        {
            // grpSp

            Talretec.Base.Type.Debug.AssertThrow(group != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            // Everything written until the matching EndElement becomes a child of grpSp, so the
            // three blocks must stay in this order: nvGrpSpPr, group shape properties, then the
            // child forms.
            this.Writer.StartElement(this.Prefix, "grpSp");
            {
                // nvGrpSpPr
                this.WriteNvGrpSpPr(group);

                // group shape property
                GroupShapePropertyWriter.Create(this.Writer, this.Prefix, this.DrawingMLPrefix, this.RelationPrefix, this.Relationships, this.ImageSaveManager, this.Dpi).Write(group.GroupShapeProperty);

                // forms
                FormCollectionWriter.Write(this.Writer, this.Prefix, this.DrawingMLPrefix, this.RelationPrefix, this.Relationships, this.ImageSaveManager, this.Dpi, group.Childs);
            }
            this.Writer.EndElement();
        }

        /// <summary>
        /// Writes nvGrpSpPr as cNvPr, cNvGrpSpPr, nvPr; the first and last come from the shared
        /// NvPrWriter, which accepts the group as a Form, while the middle one is group specific.
        /// </summary>
        private void WriteNvGrpSpPr(Talretec.Model.Drawing.Group group)
        {
            // nvGrpSpPr

            Talretec.Base.Type.Debug.AssertThrow(group != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            this.Writer.StartElement(this.Prefix, "nvGrpSpPr");
            {
                NvPrWriter.WriteCNvPr(this.Writer, this.Prefix, group);

                this.WriteCNvGrpSpPr(group);

                NvPrWriter.WriteNvPr(this.Writer, this.Prefix, group);
            }
            this.Writer.EndElement();
        }

        private void WriteCNvGrpSpPr(Talretec.Model.Drawing.Group group)
        {
            // 순서 중요.
            Talretec.Base.Type.Debug.AssertThrow(group != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            // cNvGrpSpPr is always written, even when it stays empty because the group has no lock
            // set.
            this.Writer.StartElement(this.Prefix, "cNvGrpSpPr");
            {
                this.WriteLocks(group.Locks);
            }
            this.Writer.EndElement();
        }

        /// <summary>
        /// Turns lock flags into attributes on a grpSpLocks element under DrawingMLPrefix. Only
        /// flags that compare equal to true add an attribute, always with the value "true"; clear
        /// flags are left out rather than written as false. For example, a set with noMove and
        /// noRot yields grpSpLocks noMove="true" noRot="true", and a set with no true flag yields
        /// an empty grpSpLocks.
        /// </summary>
        private void WriteLocks(Talretec.Base.Type.Flag<Talretec.Model.Drawing.eLockType> locks)
        {
            // A null lock set writes no grpSpLocks element at all, leaving cNvGrpSpPr empty.
            if (locks == null)
                return;

            this.Writer.StartElement(this.DrawingMLPrefix, "grpSpLocks");
            {
                // Attributes follow this fixed order regardless of how the flags were set; only
                // these seven lock types are checked, so any other eLockType in the set produces
                // nothing here.
                if (locks[Talretec.Model.Drawing.eLockType.noChangeAspect] == true)
                    this.Writer.Attrib("noChangeAspect", "true");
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
                if (locks[Talretec.Model.Drawing.eLockType.noUngrp] == true)
                    this.Writer.Attrib("noUngrp", "true");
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
