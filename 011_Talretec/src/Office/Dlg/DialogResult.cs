namespace Talretec.Office.Dlg
{
    /// <summary>
    /// What an actor's Modify step reports: the same values as ParameterSetDlg.DialogResults, for
    /// actors that decide without showing a dialog.
    /// </summary>
    public enum DialogResult
    {
        Cancel = ParameterSetDlg.DialogResults.Cancel,
        OK = ParameterSetDlg.DialogResults.OK
    }
}
