namespace Talretec.Office.Etc
{
    /// <summary>
    /// Flags for Framework.Update beside the programs' own updater ids.
    /// </summary>
    public enum OnUpdateFlag
    {
        /// <summary>
        /// Everything changed (the clipboard's items, for one): every updater runs.
        /// </summary>
        MILESTONE = -1
    }
}
