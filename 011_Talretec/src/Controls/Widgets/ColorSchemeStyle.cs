namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Theme colour slot, in theme order; ColorScheme copies Dark1 through FollowedHyperlink.
    /// </summary>
    public enum ColorSchemeStyle
    {
        Dark1,
        Light1,
        Dark2,
        Light2,
        Accent1,
        Accent2,
        Accent3,
        Accent4,
        Accent5,
        Accent6,
        Hyperlink,
        FollowedHyperlink
    }
}
