namespace Talretec.Controls.Native
{
    /// <summary>
    /// Side a header is placed on.
    /// </summary>
    public enum HeaderStyle
    {
        Bottom,
        Right
    }
}
