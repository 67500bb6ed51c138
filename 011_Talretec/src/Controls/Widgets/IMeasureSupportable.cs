namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A native control that sizes itself by the dialog measure pass set through
    /// Util.SetMeasureMode.
    /// </summary>
    public interface IMeasureSupportable
    {
        MeasureMode MeasureMode { get; set; }

        bool IsSupportDefaultWidth { get; }

        bool IsResizeable { get; }
    }
}
