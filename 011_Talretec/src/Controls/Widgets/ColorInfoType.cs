namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// What a ColorInfo holds.
    /// </summary>
    public enum ColorInfoType
    {
        ArgbValue,
        ColorScheme
    }
}
