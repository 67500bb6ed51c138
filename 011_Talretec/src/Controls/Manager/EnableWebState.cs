namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Result of the internet-use check before a web page is opened.
    /// </summary>
    public enum EnableWebState
    {
        Success,
        OK,
        Cancel,
        Fail
    }
}
