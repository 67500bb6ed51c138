namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Combo positions the dialogs select by name, and "nothing selected".
    /// </summary>
    public enum ComboBoxSelectIndex
    {
        /// <summary>
        /// No item is selected (the combo shows "don't care").
        /// </summary>
        Unselected = -1,
        First = 0,
        Second = 1,
        Third = 2,
        Fourth = 3,
        Fifth = 4
    }
}
