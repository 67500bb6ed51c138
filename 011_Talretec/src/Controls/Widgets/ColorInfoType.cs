namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// What a ColorInfo holds: a plain ARGB value, a theme slot of a colour scheme, or a system
    /// colour. One name per value: RecentManager writes the type with ToString() and compares
    /// the stored name, so an alias could change what is written.
    /// </summary>
    public enum ColorInfoType
    {
        ArgbValue,
        ColorScheme,
        SystemColor,
    }
}
