namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Side a framework tooltip opens on. Framework.ShowToolTipUsingRect casts it to
    /// PlacementMode, so each value is the one of the PlacementMode member of the same name.
    /// </summary>
    public enum PlacementStyle
    {
        Bottom = 2,
        Right = 4,
        Left = 9,
        Top = 10
    }
}
