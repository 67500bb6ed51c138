namespace Talretec.Office.UI
{
    /// <summary>
    /// Values of the document engine's web saving.
    /// </summary>
    public static class HwpOpenEngine
    {
        /// <summary>
        /// The entries of the "save as web page" choice: a page with its files, one archive file,
        /// or the other options (which open their own dialog).
        /// </summary>
        public enum ModeSaveWeb
        {
            eFileHtml = 0,
            eFileMht = 1,
            eFileHtmlETC = 2
        }

        /// <summary>
        /// How a document opened from the web is saved; NoSaveNoDlg saves without asking for a
        /// name (a shell document).
        /// </summary>
        public enum eWebSaveMode
        {
            kWebSaveModeNone = 0,
            kWebSaveModeSave = 1,
            kWebSaveModeNoSaveNoDlg = 2
        }
    }
}
