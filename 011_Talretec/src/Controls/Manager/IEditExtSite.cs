namespace Talretec.Controls.Manager
{
    /// <summary>
    /// What the edit extensions (hanja conversion, symbol insertion) need from the program:
    /// its dialogs, its hanja dictionary and the state of its input method. The program hands
    /// an implementation to EditExt.Start.
    /// </summary>
    public interface IEditExtSite
    {
        /// <summary>
        /// Shows the symbol dialog with the current selection; returns the chosen text or null.
        /// </summary>
        string OpenSymbolDlg(string selectedText);

        /// <summary>
        /// Shows the hanja dialog for text; the chosen conversion comes back in result. Returns
        /// the dialog's result code.
        /// </summary>
        int OpenHanjaDlg(ref string result, string text, bool isReadOnly, bool useFormat, bool canReturnBusu);

        /// <summary>
        /// Shows the hanja-by-radical dialog; returns the chosen character or null.
        /// </summary>
        string OpenHanjaBusuDlg();

        /// <summary>
        /// Shows the hanja-by-meaning dialog; returns the chosen character or null.
        /// </summary>
        string OpenHanjaMeanDlg();

        /// <summary>
        /// Converts the hanja in text to hangul into result; returns how many characters were
        /// converted.
        /// </summary>
        int ConvertHanjaToHangul(ref string result, string text);

        /// <summary>
        /// Looks up the longest dictionary word at the start of text; the word comes back in
        /// result. Returns its length, or 0 when none matches.
        /// </summary>
        int SearchMatchSelectionWord(ref string result, string text);

        /// <summary>
        /// Looks text up as a whole dictionary word; returns its frequency, 0 or less when it is
        /// not found.
        /// </summary>
        int SearchMatchWord(ref string result, string text);

        int GetHimLang();

        int GetHimKeyboard();

        bool IsTypingPrefix(string data, string source);
    }
}
