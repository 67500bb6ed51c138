namespace Talretec.Controls.Native
{
    /// <summary>
    /// Item template of a combo drop-down.
    /// </summary>
    public enum ComboItemStyle
    {
        IconText,
        IconOnly,
        LargeIconText
    }
}
