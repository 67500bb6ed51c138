/*
 * Shared writers for the non-visual property elements that both the group and picture writers emit
 * for any Form.
 */
using System;

namespace Talretec.Filter.Drawing
{
    internal static class NvPrWriter
    {
        // ------------------------------------------------------------------
        #region static 변수.
        #endregion
        // ------------------------------------------------------------------
        #region static 메서드.
        public static void WriteCNvPr(Talretec.IO.XmlWriter writer, string prefix, Talretec.Model.Drawing.Form form)
        {
            Talretec.Base.Type.Debug.AssertThrow(form != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            // Writes cNvPr with its attributes in name order: descr and hidden only when set, id
            // and name always. A null Desc or Hidden leaves its attribute out instead of writing
            // an empty value.
            writer.StartElement(prefix, "cNvPr");
            {
                if (form.Desc != null)
                    writer.Attrib("descr", form.Desc);
                if (form.Hidden != null)
                    writer.Attrib("hidden", TypeConverter.ToString(form.Hidden.Value));
                writer.Attrib("id", TypeConverter.ToString(form.Id));
                writer.Attrib("name", form.Name);
            }
            writer.EndElement();
        }

        /// <summary>
        /// Always writes an empty nvPr element; the form is checked for null, but none of its
        /// values are read.
        /// </summary>
        public static void WriteNvPr(Talretec.IO.XmlWriter writer, string prefix, Talretec.Model.Drawing.Form form)
        {
            Talretec.Base.Type.Debug.AssertThrow(form != null, Talretec.Base.Type.ErrorCode.InvalidArgument);

            writer.StartElement(prefix, "nvPr");
            {
                // 일단은 안 쓴다.
            }
            writer.EndElement();
        }
        #endregion
        // ------------------------------------------------------------------
    }
}
