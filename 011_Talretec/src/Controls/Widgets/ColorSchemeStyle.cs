namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Theme colour slot, in theme order; ColorScheme copies Dark1 through FollowedHyperlink.
    /// After them come the roles of the program's own UI colour scheme (the skin's). One name per
    /// value: RecentManager stores a scheme colour by name and reads it back by the name's
    /// position in Enum.GetNames, which aliases would shift.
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
        FollowedHyperlink,

        /// <summary>Background of a document view (skin scheme).</summary>
        View_Window,

        /// <summary>Text of a document view (skin scheme).</summary>
        View_Text,

        // Editor colours of the skin scheme, consecutive from Editor_Text to
        // Editor_GuidingLines: 003's HslColorSchemeImage draws one swatch per value, using
        // (value - Editor_Text) as the swatch index (six fit its preview).
        Editor_Text,
        Editor_Keyword,
        Editor_Comment,
        Editor_String,
        Editor_Number,
        Editor_GuidingLines,
    }
}
