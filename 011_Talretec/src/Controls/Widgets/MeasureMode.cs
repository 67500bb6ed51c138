namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Measure pass a dialog tree is in; Util.SetMeasureMode propagates it to children.
    /// </summary>
    public enum MeasureMode
    {
        None,
        Normal,
        DialogDefault,
        DialogMin,
        Completed,
        All
    }
}
