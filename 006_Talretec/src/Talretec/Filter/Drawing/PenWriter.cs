/*
 * Converts a model Pen into DrawingML line markup, scaling only the thickness by dpi. The brush is
 * delegated to BrushWriter, and every other part is written inline from the pen's optional values.
 * An unset value leaves out its attribute or child element instead of writing a default.
 */
using System;
using Talretec.Office.Util;

namespace Talretec.Filter.Drawing
{
    /// <summary>
    /// Writes a Pen as a DrawingML ln element: attributes first, then fill, dash, join and arrow
    /// children in that order.
    /// </summary>
    internal sealed class PenWriter
    {
        // ------------------------------------------------------------------
        #region static 변수.
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 변수.
        private readonly Talretec.IO.XmlWriter writer;
        /// <summary>
        /// Prefix for ln and every child written here; this writer has no separate element prefix.
        /// </summary>
        private readonly string drawingMLPrefix;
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

        private string DrawingMLPrefix
        {
            get
            {
                return this.drawingMLPrefix;
            }
        }
        #endregion
        // ------------------------------------------------------------------
        #region 정보.
        #endregion
        // ------------------------------------------------------------------
        #region 생성자 & 삭제자.
        private PenWriter(Talretec.IO.XmlWriter writer, string drawingMLPrefix)
        {
            Talretec.Base.Type.Debug.AssertThrow(writer != null, Talretec.Base.Type.ErrorCode.InvalidArgument);
            Talretec.Base.Type.Debug.AssertThrow(drawingMLPrefix != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            this.writer = writer;
            this.drawingMLPrefix = drawingMLPrefix;
        }
        #endregion
        // ------------------------------------------------------------------
        #region static 메서드.
        public static PenWriter Create(Talretec.IO.XmlWriter writer, string drawingMLPrefix)
        {
            return new PenWriter(writer, drawingMLPrefix);
        }
        #endregion
        // ------------------------------------------------------------------
        #region 인스턴스 메서드.
        public void Write(Talretec.Model.Drawing.Pen pen, int dpi)
        {
            // pen

            if (pen == null)
                return;

            // ln
            this.Writer.StartElement(this.DrawingMLPrefix, "ln");
            {
                // 꼭 들어가야 할 항목.

                if (pen.PenAlignStyle != null)
                    this.Writer.Attrib("algn", TypeConverter.ToString(pen.PenAlignStyle.Value));
                // A null pen writes nothing, not even an empty ln. The four ln attributes algn,
                // cap, cmpd and w are all written before BrushWriter starts the first child
                // element.
                if (pen.LineCapStyle != null)
                    this.Writer.Attrib("cap", TypeConverter.ToString(pen.LineCapStyle.Value));
                if (pen.CompoundStyle != null)
                    this.Writer.Attrib("cmpd", TypeConverter.ToString(pen.CompoundStyle.Value));
                // Thickness is in logical units and becomes EMU through UnitConverter with the dpi
                // argument, so the same pen gives a different w at another dpi; the other pen
                // values are written without conversion.
                if (pen.Thickness != null)
                    this.Writer.Attrib("w", TypeConverter.ToString(UnitConverter.LogicalToEmu(pen.Thickness.Value, dpi)));

                // 일단은 꼭 들어가야 함.
                BrushWriter.Create(this.Writer, this.DrawingMLPrefix, this.DrawingMLPrefix).Write(pen.Brush, dpi);

                // 선택 항목.
                if (pen.DashStyle != null)
                {
                    // prstDash follows whatever BrushWriter produced for pen.Brush; BrushWriter is
                    // built with the short Create overload and receives DrawingMLPrefix for both
                    // of its prefix arguments.
                    this.Writer.StartElement(this.DrawingMLPrefix, "prstDash");
                    {
                        this.Writer.Attrib("val", TypeConverter.ToString(pen.DashStyle.Value));
                    }
                    this.Writer.EndElement();
                }
                // Only bevel, miter and round produce a join child; any other LineJoinStyle value
                // passes through the switch with no output, and at most one join element is
                // written.
                if (pen.LineJoinStyle != null)
                {
                    switch (pen.LineJoinStyle)
                    {
                        case Talretec.Model.Drawing.eLineJoinStyle.bevel:
                            {
                                this.Writer.StartElement(this.DrawingMLPrefix, "bevel");
                                {
                                    // 속성 없음
                                }
                                this.Writer.EndElement();
                            }
                            break;
                        case Talretec.Model.Drawing.eLineJoinStyle.miter:
                            {
                                this.Writer.StartElement(this.DrawingMLPrefix, "miter");
                                {
                                    // MiterLimit is cast to float before RatioToEmu; without a
                                    // MiterLimit the miter element is written with no lim
                                    // attribute.
                                    if (pen.MiterLimit != null)
                                        this.Writer.Attrib("lim", TypeConverter.ToString(UnitConverter.RatioToEmu((float)pen.MiterLimit.Value)));
                                }
                                this.Writer.EndElement();
                            }
                            break;
                        case Talretec.Model.Drawing.eLineJoinStyle.round:
                            {
                                this.Writer.StartElement(this.DrawingMLPrefix, "round");
                                {
                                    // 속성 없음
                                }
                                this.Writer.EndElement();
                            }
                            break;
                    }
                }

                // Head end and tail end come after the fill, dash and join in ln, so keep these
                // blocks below the brush, dash and join output.
                if (pen.StartArrowStyle != null)
                {
                    // headEnd always carries type when present; its len and w are the arrow length
                    // and width styles, unrelated to the ln w thickness, and are not scaled by
                    // dpi.
                    this.Writer.StartElement(this.DrawingMLPrefix, "headEnd");
                    {
                        this.Writer.Attrib("type", TypeConverter.ToString(pen.StartArrowStyle.Value));
                        if (pen.StartArrowLengthStyle != null)
                            this.Writer.Attrib("len", TypeConverter.ToString(pen.StartArrowLengthStyle.Value));
                        if (pen.StartArrowWidthStyle != null)
                            this.Writer.Attrib("w", TypeConverter.ToString(pen.StartArrowWidthStyle.Value));
                    }
                    this.Writer.EndElement();
                }
                // tailEnd mirrors headEnd using the Last* arrow values; either arrow can be
                // written without the other.
                if (pen.LastArrowStyle != null)
                {
                    this.Writer.StartElement(this.DrawingMLPrefix, "tailEnd");
                    {
                        this.Writer.Attrib("type", TypeConverter.ToString(pen.LastArrowStyle.Value));
                        if (pen.LastArrowLengthStyle != null)
                            this.Writer.Attrib("len", TypeConverter.ToString(pen.LastArrowLengthStyle.Value));
                        if (pen.LastArrowWidthStyle != null)
                            this.Writer.Attrib("w", TypeConverter.ToString(pen.LastArrowWidthStyle.Value));
                    }
                    this.Writer.EndElement();
                }
            }
            // Closes ln; when no attribute or optional child is set, ln holds only what
            // BrushWriter wrote for pen.Brush.
            this.Writer.EndElement();
        }
        #endregion
        // ------------------------------------------------------------------
        #region event 처리부.
        #endregion
        // ------------------------------------------------------------------
    }
}
