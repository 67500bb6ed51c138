namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A numeric widget that shows an error tooltip when its text is out of range.
    /// </summary>
    public interface IValidateValue
    {
        bool IsDontCare { get; set; }

        /// <summary>
        /// Shows the error tooltip when the value is invalid and returns true in that case.
        /// </summary>
        bool CheckErrorToolTip();
    }
}
