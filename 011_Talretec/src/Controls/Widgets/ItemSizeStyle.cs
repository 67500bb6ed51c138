namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Item size of a list or gallery.
    /// </summary>
    public enum ItemSizeStyle
    {
        Normal,
        Small,
        Middle,
        Large
    }
}
