namespace Talretec.Controls
{
    /// <summary>
    /// Result of the internet-use check (HelpUtil.CheckEnableWeb) before a web page is opened:
    /// Success when the page may be opened, Fail when the server could not be reached, Cancel
    /// when the user stopped the check (or no engine was given). OK is what WebViewWS compares
    /// for a check that needs no further action.
    /// </summary>
    public enum EnableWebState
    {
        Success,
        OK,
        Cancel,
        Fail,

        // 002's names (TranslateWS): a check that failed, or one the user stopped.
        FAIL = Fail,
        STOP = Cancel,
    }
}
