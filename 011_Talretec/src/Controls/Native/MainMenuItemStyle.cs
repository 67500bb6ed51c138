namespace Talretec.Controls.Native
{
    /// <summary>
    /// Kind of main menu tab: normal, user defined, case (contextual) or object tabs.
    /// </summary>
    public enum MainMenuItemStyle
    {
        Normal,
        User,
        Case,
        CaseFixed,
        Object,
        ObjectLeft,
        ObjectRight
    }
}
