namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Settings of a text recognition from a picture: what the recognized text becomes.
    /// </summary>
    public class OcrConversionSettingsDlg : ParameterSetDlg
    {
        /// <summary>
        /// Document: the text goes into the document; SetExpansionMethod: the user picks how the
        /// recognized text is laid out.
        /// </summary>
        public enum Type
        {
            Document,
            SetExpansionMethod
        }

        public Type ConversionType { get; private set; }

        public OcrConversionSettingsDlg(Talretec.Controls.Engine engine, Type type)
            : base(engine, "common_ocr_conversion_settings_dlg.xml")
        {
            ConversionType = type;
        }
    }
}
