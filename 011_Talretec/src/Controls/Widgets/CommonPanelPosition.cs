namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Side a common panel is docked to.
    /// </summary>
    public enum CommonPanelPosition
    {
        Bottom,
        Top,
        Right
    }
}
