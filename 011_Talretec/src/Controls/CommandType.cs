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
        Previous_ShiftRepeatDown
    }
}
