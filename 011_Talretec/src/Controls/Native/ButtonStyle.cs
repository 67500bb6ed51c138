namespace Talretec.Controls.Native
{
    /// <summary>
    /// Layout of a button: caption/image placement, split (TwoPart) or drop-down (Combo) part.
    /// </summary>
    public enum ButtonStyle
    {
        Normal,
        IconText,
        BottomText,
        IconTextUnderline,
        TwoPart,
        Combo,
        Palette
    }
}
