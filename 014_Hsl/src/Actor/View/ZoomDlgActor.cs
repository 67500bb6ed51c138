namespace Hsl.Actor.View
{
    /// <summary>
    /// The zoom dialog command (ZoomDlg, and StatusBarZoomDlg through its status-bar subclass):
    /// HslDlgActor opens the dialog the command names (ZoomDlg_HShow) on the action's zoom set
    /// and runs the action with the chosen zoom.
    /// </summary>
    class ZoomDlgActor : HslDlgActor
    {
    }

    /// <summary>
    /// Update levels the actors pass to a view's Update: All (-1) refreshes every part.
    /// </summary>
    public enum UpdateLevel
    {
        All = -1,
    }
}
