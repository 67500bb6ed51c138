namespace Talretec.Controls.Views
{
    /// <summary>
    /// Drag state of a floating workspace over a docking target.
    /// </summary>
    public enum WorkspaceState
    {
        None,
        PreDocking,
        PreMerging,
        Overlapping
    }
}
