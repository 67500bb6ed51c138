namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Item template of a tree view.
    /// </summary>
    public enum TreeViewItemStyle
    {
        None,
        TextOnly,
        IconText,
        FreeIconText,
        Checkable,
        CheckableTextOnly,
        Editable,
        GroupHeader,
        Object,
        ObjectLock
    }
}
