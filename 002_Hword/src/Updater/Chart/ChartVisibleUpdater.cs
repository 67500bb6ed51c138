using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Chart
{
    /// <summary>
    /// Base of the chart ribbon items (legend, titles, axes, grids, data labels) that are hidden,
    /// not only greyed, when their action is not available for the selected chart.
    /// </summary>
    internal class ChartVisibleUpdater : HwordCheckableUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (widget == null)
            {
                return;
            }
            widget.Visibility = widget.IsEnabled ? AttrType.Visibility.Visible : AttrType.Visibility.Hidden;
        }
    }
}
