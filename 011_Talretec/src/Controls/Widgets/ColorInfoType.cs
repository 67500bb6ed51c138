namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// What a ColorInfo holds: a plain ARGB value, a theme slot of a colour scheme, or a system
    /// colour. Argb and Scheme are the shorter names some callers (002, 014) use.
    /// </summary>
    public enum ColorInfoType
    {
        ArgbValue,
        ColorScheme,
        SystemColor,

        Argb = ArgbValue,
        Scheme = ColorScheme,
    }
}
