namespace Talretec.Controls.Native
{
    /// <summary>
    /// Length of a separator line.
    /// </summary>
    public enum SeparatorSizeStyle
    {
        Large,
        Small,
        Indent
    }
}
