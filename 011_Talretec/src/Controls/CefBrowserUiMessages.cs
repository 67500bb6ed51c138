namespace Talretec.Controls
{
    /// <summary>
    /// Window messages the embedded browser (TalretecWebBrowser.dll, driven through
    /// Talretec.Util.TalretecWebBrowserProxy) posts to the window it was created under; the web
    /// panes (WebViewWS, WebViewDlg) handle them in their window hook.
    /// The values are this build's own (WM_APP + n, in the order below): the native module is not
    /// part of the tree, and must post the same numbers.
    /// </summary>
    public enum CefBrowserUiMessages
    {
        /// <summary>The page finished loading; the pane now shows the browser window.</summary>
        UIM_BROWSER_LOADING_DONE = 0x8000 + 1,

        /// <summary>The browser window was closed; the pane removes its hook.</summary>
        UIM_BROWSER_CLOSED = 0x8000 + 2,

        /// <summary>Keyboard focus left the browser; wParam 0 means it left the browser entirely.</summary>
        UIM_LOSE_FOCUS = 0x8000 + 3,

        /// <summary>Keyboard focus went into the browser.</summary>
        UIM_SET_FOCUS = 0x8000 + 4,

        /// <summary>The page asked to undo (no action in the pane).</summary>
        UIM_CALLBACK_UNDO = 0x8000 + 5,

        /// <summary>
        /// The page asks an external add-in to run a command: lParam points to a UTF-16 JSON text
        /// with the command and a CallBackName ("None" for no answer).
        /// </summary>
        UIM_EXTERNALADDIN_BROWSER_EXECUTE = 0x8000 + 6,
    }
}
