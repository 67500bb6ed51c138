namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Button sets the framework's message boxes take (the Win32 MB_* values).
    /// </summary>
    public static class HalButtonStyle
    {
        public const int OK = 0;
        public const int OKCancel = 1;
        public const int YesNoCancel = 3;
        public const int YesNo = 4;
    }

    /// <summary>
    /// What the framework's message boxes return (the Win32 ID* values).
    /// </summary>
    public static class HalDlgResult
    {
        public const int OK = 1;
        public const int Cancel = 2;
        public const int Yes = 6;
        public const int No = 7;
    }

    /// <summary>
    /// The same button sets and results under the names the sign-in code uses.
    /// </summary>
    public static class DialogResponse
    {
        public const int YesNo = HalButtonStyle.YesNo;
        public const int Yes = HalDlgResult.Yes;
        public const int No = HalDlgResult.No;
    }

    /// <summary>
    /// What an actor's Modify reports back to the actor that called it.
    /// </summary>
    public static class NotifyResult
    {
        public const int Cancel = (int)ParameterSetDlg.DialogResults.Cancel;
        public const int OK = (int)ParameterSetDlg.DialogResults.OK;
    }

    /// <summary>
    /// How a dialog item is written: as its value (the item is stored as an unsigned integer).
    /// </summary>
    public enum ParameterSetAction
    {
        Value = TalretecParameterSetModule.TalretecTypeEnum.UInt
    }
}
