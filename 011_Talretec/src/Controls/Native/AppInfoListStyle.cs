namespace Talretec.Controls.Native
{
    /// <summary>
    /// Item template of the launcher app list.
    /// </summary>
    public enum AppInfoListStyle
    {
        Card,
        TintIcon
    }
}
