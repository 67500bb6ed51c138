namespace Talretec.Controls.Views
{
    /// <summary>
    /// What of a dialog's placement is saved and restored.
    /// </summary>
    public enum DialogSerializeStyle
    {
        None,
        PositionOnly,
        SizeOnly,
        PositionAndSize,
        Dynamic,
        Once
    }
}
