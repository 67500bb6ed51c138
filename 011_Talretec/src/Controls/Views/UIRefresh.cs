namespace Talretec.Controls.Views
{
    /// <summary>
    /// Update flags a view passes on when it refreshes its items.
    /// </summary>
    public static class UIRefresh
    {
        /// <summary>
        /// Refresh everything.
        /// </summary>
        public const int Default = 0;
    }
}
