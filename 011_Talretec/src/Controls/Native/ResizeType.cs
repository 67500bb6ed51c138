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
        Wrap,

        /// <summary>
        /// Width and height by the grip only: the popup keeps the size the user gave it, so an
        /// expander inside it does not grow it (ExpanderImpl).
        /// </summary>
        HVOnly,

        /// <summary>
        /// Resizable, with the scrolling done by the content's owner rather than the popup
        /// (014's navigator page list submenu).
        /// </summary>
        External
    }
}
