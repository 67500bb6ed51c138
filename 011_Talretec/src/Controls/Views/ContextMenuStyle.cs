namespace Talretec.Controls.Views
{
    /// <summary>
    /// Kind of context menu an edit shows.
    /// </summary>
    public enum ContextMenuStyle
    {
        Normal,
        General,
        OnlyEdit,
        Password,
        Symbol
    }
}
