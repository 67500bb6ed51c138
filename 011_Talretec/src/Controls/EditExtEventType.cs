namespace Talretec.Controls
{
    /// <summary>
    /// Dialog an edit extension opens for the selected text.
    /// </summary>
    public enum EditExtEventType
    {
        HanjaDlg,
        HanjaBusuDlg,
        HanjaMeanDlg,
        SymbolDlg
    }
}
