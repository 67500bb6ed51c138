/*
 * Writes the style element of a shape: lnRef, fillRef, effectRef and then fontRef. Each has an idx
 * attribute and an optional color child written by ColorWriter.
 */
using System;
using Talretec.Base.Type;
using Talretec.IO;
using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing
{
    /// <summary>
    /// 도형 스타일 기록기
    /// </summary>
    public static class StyleWriter
    {
        /// <summary>
        /// A null style writes nothing. Otherwise LnRef, FillRef, EffectRef and FontRef must all be
        /// non-null. fontRef is written inline with the same idx-then-color pattern that
        /// WriteStyleRef uses.
        /// </summary>
        public static void Write(XmlWriter writer, string prefix, string drawingMLPrefix, Style style)
        {
            if (style == null)
            {
                return;
            }

            writer.StartElement(prefix, "style");
            // drawingMLPrefix is passed for both prefix parameters, so the reference elements use
            // the DrawingML prefix while style itself uses prefix.
            WriteStyleRef(writer, drawingMLPrefix, drawingMLPrefix, style.LnRef, "lnRef");
            WriteStyleRef(writer, drawingMLPrefix, drawingMLPrefix, style.FillRef, "fillRef");
            WriteStyleRef(writer, drawingMLPrefix, drawingMLPrefix, style.EffectRef, "effectRef");

            writer.StartElement(drawingMLPrefix, "fontRef");
            writer.Attrib("idx", TypeConverter.ToString(style.FontRef.Index));

            if (style.FontRef.Color != null)
            {
                ColorWriter.Write(writer, drawingMLPrefix, style.FontRef.Color);
            }

            // The first EndElement closes fontRef and the second closes style.
            writer.EndElement();
            writer.EndElement();
        }

        /// <summary>
        /// Writes one reference element: the idx attribute first, then the color child only when
        /// Color is set. styleRef and elementName must not be null.
        /// </summary>
        public static void WriteStyleRef(XmlWriter writer,
                                          string prefix,
                                          string drawingMLPrefix,
                                          StyleRef styleRef,
                                          string elementName)
        {
            Debug.AssertThrow(styleRef != null, ErrorCode.InvalidLogic);
            Debug.AssertThrow(elementName != null, ErrorCode.InvalidLogic);

            writer.StartElement(prefix, elementName);
            writer.Attrib("idx", TypeConverter.ToString(styleRef.Index));

            if (styleRef.Color != null)
            {
                ColorWriter.Write(writer, drawingMLPrefix, styleRef.Color);
            }

            writer.EndElement();
        }
    }
}
