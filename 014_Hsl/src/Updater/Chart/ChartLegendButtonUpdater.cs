/*
 * Visibility comes from the enabled-based rule of ChartVisibleUpdater, unchanged.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hsl.Updater.Chart
{
    class ChartLegendButtonUpdater : ChartVisibleUpdater
    {
    }
}
