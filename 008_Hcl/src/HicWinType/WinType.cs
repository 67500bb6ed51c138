namespace HicWinType
{
    /// <summary>
    /// Window messages the spreadsheet's idle loop tells apart (HclApp.IsIdleMessage).
    /// </summary>
    public enum WM
    {
        WM_PAINT = 0x000F,
        WM_NCMOUSEMOVE = 0x00A0,
        WM_TIMER = 0x0113,
        WM_SYSTIMER = 0x0118,
        WM_MOUSEMOVE = 0x0200
    }

    /// <summary>
    /// Virtual keys read with GetKeyState.
    /// </summary>
    public enum VK
    {
        VK_LBUTTON = 0x01
    }
}
