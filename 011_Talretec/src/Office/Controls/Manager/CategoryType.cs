namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// The font categories the programs provide; the user adds his own beside them.
    /// </summary>
    public enum CategoryType
    {
        All,
        Head,
        Body,
        Design,
        Office,
        System,
        Recently,
        Favorite,
        Theme,
        User
    }
}
