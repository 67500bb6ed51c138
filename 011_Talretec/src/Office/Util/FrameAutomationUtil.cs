using Talretec.Controls.Widgets;

namespace Talretec.Office.Util
{
    /// <summary>
    /// What an add-on declares on a widget it puts into the frame: the id of the add-on action
    /// the widget runs.
    /// </summary>
    public class WidgetAutomationInfo
    {
        public string Aid { get; set; }
    }

    /// <summary>
    /// Keeps the widgets of add-on actions in step with their actions.
    /// </summary>
    public static class FrameAutomationUtil
    {
        /// <summary>
        /// Whether the widget belongs to an add-on action and is updated as one.
        /// </summary>
        public static bool IsUpdateWiget(Widget widget)
        {
            return widget != null && widget.AutomationInfo is WidgetAutomationInfo;
        }

        /// <summary>
        /// Gives a button the small image its action's command names.
        /// </summary>
        public static void SetImage(Widget widget, int actionId)
        {
            Button button = widget as Button;
            Talretec.Controls.Command command = widget == null ? null : widget.CommandRef;
            if (button != null && command != null && !string.IsNullOrEmpty(command.SmallImage))
            {
                Talretec.Controls.Image image = widget.Engine.ImageManager.GetImage(command.SmallImage);
                if (image != null)
                {
                    button.Image = image;
                }
            }
        }

        /// <summary>
        /// Enables the widget while its action exists.
        /// </summary>
        public static void UpdateUI(Widget widget, int actionId)
        {
            if (widget != null)
            {
                widget.IsEnabled = actionId > 0;
            }
        }
    }
}
