namespace Talretec.Controls.Views
{
    /// <summary>
    /// Docking hint a workspace panel shows while a floating workspace is dragged near it.
    /// </summary>
    public enum DockingPosition
    {
        None,
        Left,
        Right
    }
}
