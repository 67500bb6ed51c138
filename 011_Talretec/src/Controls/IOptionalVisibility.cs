using Talretec.Controls.Widgets;

namespace Talretec.Controls
{
    /// <summary>
    /// An updater that decides whether its widget is shown at all in the current program (the
    /// user configuration dialog leaves hidden ones out).
    /// </summary>
    public interface IOptionalVisibility
    {
        bool IsVisible(Widget widget);
    }
}
