namespace Hsl.Dlg
{
    /// <summary>
    /// Pages of the options dialog's tab (IDC_ConfigTab), in tab order: editing, file, user
    /// information, fonts, other.
    /// </summary>
    internal enum ConfigTabPageIndex
    {
        EDIT = 0,
        FILE = 1,
        INFORMATION = 2,
        FONT = 3,
        ETC = 4,
    }
}
