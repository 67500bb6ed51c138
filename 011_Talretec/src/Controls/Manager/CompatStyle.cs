namespace Talretec.Controls.Manager
{
    /// <summary>
    /// How a compatibility rule treats a widget; parsed from the compat UxXml style attribute.
    /// </summary>
    public enum CompatStyle
    {
        Disable,
        Unsupported,
        UnsupportedCheck,
        SupportedCheck,
        UnsupportedChild,
        SupportedChild,
        SupportedRange,
        SupportedColor,
        SupportedCharCount,
        MessageResult,
        ForceUnvisible
    }
}
