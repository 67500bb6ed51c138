namespace Talretec.Controls
{
    /// <summary>
    /// How a command was triggered. Done_Click is not the first value: RunEventArgs built from an argument dictionary leaves the default.
    /// </summary>
    public enum CommandType
    {
        None,
        Done_Click,
        Done_DoubleClick,
        Done_ShiftClick,
        Done_ShiftDoubleClick,
        Done_TextChange,
        Done_IsCheck,
        Done_IsLocked,
        Done_Unselect,
        Done_Chatbot,
        Previous_Drag,
        Previous_ShiftDrag,
        Previous_RepeatUp,
        Previous_RepeatDown,
        Previous_ShiftRepeatUp,
        Previous_ShiftRepeatDown,

        // Raised by 003's comment tree (LanneliaCommentTreeView) as RunEventArgs.CommandType and
        // read by 014's comment actor: an item was selected or hovered, a comment's text was
        // edited, a reply was added, an item was removed, collapsed or expanded.
        Select,
        MouseEnter,
        MouseLeave,
        DoneEditCommentText,
        DoneAddChildComment,
        OnRemoveCommentItem,
        OnCollapsedCommentItem,
        OnExpandedCommentItem,

        // Raised by edit boxes that commit their text: Enter was pressed in it, or it lost the
        // keyboard focus (009's font size combo).
        Enter,
        KillFocus
    }
}
