namespace Talretec.Controls.Native
{
    /// <summary>
    /// Look of a tab header row.
    /// </summary>
    public enum TabHeaderStyle
    {
        Default,
        Radio,
        Scroll
    }
}
