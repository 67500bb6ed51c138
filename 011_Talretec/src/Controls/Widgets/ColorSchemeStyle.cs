namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Theme colour slot, in theme order; ColorScheme copies Dark1 through FollowedHyperlink.
    /// After them come the roles of the program's own UI colour scheme (the skin's), then aliases
    /// under which callers name some theme slots.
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

        /// <summary>Background 1 of a theme (bg1), the Light1 slot.</summary>
        BackGround1 = Light1,

        /// <summary>Text on background 1 (tx1), the Dark1 slot.</summary>
        TextBackGround = Dark1,

        /// <summary>Text on the dark background 2 (Dark2), the Light2 slot.</summary>
        TextBackGround1 = Light2,
    }
}
