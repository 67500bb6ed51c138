namespace Talretec.Controls.Native
{
    /// <summary>
    /// How a popup may be resized by its grip.
    /// </summary>
    public enum ResizeType
    {
        None,
        Height,
        HeightWithScroll,
        All,
        Wrap
    }
}
