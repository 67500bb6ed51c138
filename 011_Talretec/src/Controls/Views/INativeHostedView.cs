namespace Talretec.Controls.Views
{
    /// <summary>
    /// An element of a frame's view that hosts native (HwndHost) document windows, which draw
    /// above all WPF content: while a popup or drag needs the area, they are replaced by a
    /// snapshot (false) and brought back afterwards (true). FrameWindow.EnableNativeViews finds the
    /// first one under its view (the document tab, DocumentTabImpl).
    /// </summary>
    public interface INativeHostedView
    {
        void EnableNativeViews(bool enable);
    }
}
