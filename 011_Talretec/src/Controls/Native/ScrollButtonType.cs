namespace Talretec.Controls.Native
{
    /// <summary>
    /// Buttons of a PanelScroll.
    /// </summary>
    public enum ScrollButtonType
    {
        Left,
        Right,
        Down
    }
}
