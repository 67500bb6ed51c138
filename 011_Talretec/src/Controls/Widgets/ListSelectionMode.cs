namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Selection behaviour of a list.
    /// </summary>
    public enum ListSelectionMode
    {
        Single,
        Multiple,
        Extended,
        Disable
    }
}
