namespace Talretec.Controls.Native
{
    /// <summary>
    /// Look of a check control.
    /// </summary>
    public enum CheckStyle
    {
        CheckBox
    }
}
