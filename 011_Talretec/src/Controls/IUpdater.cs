using Talretec.Controls.Widgets;

namespace Talretec.Controls
{
    /// <summary>
    /// Refreshes a widget's state for its command. UpdaterManager caches one instance per name
    /// and Widget.Update calls it with the frame's update flag.
    /// </summary>
    public interface IUpdater
    {
        void Update(Widget widget, int flag);
    }
}
