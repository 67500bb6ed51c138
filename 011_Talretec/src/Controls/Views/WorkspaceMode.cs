namespace Talretec.Controls.Views
{
    /// <summary>
    /// How many items a workspace shows at once.
    /// </summary>
    public enum WorkspaceMode
    {
        Normal,
        Single,
        MultiSingle
    }
}
