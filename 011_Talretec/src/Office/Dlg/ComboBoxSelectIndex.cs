namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Selection states of a dialog combo beside the item indexes.
    /// </summary>
    public enum ComboBoxSelectIndex
    {
        /// <summary>
        /// No item is selected (the combo shows "don't care").
        /// </summary>
        Unselected = -1
    }
}
