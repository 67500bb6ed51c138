namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Look of a radio button.
    /// </summary>
    public enum RadioStyle
    {
        None,
        BottomText,
        IconOnly
    }
}
