namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Item template of a list.
    /// </summary>
    public enum ListItemStyle
    {
        TextOnly,
        IconText,
        IconOnly,
        BottomText,
        CheckableText,
        CheckableTextOnly,
        FreeIconText,
        IconTextDesc,
        LauncherBottomText,
        Translation,
        Command
    }
}
