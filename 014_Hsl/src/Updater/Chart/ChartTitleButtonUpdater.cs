/*
 * Visibility follows the enabled state through ChartVisibleUpdater, with no additions.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hsl.Updater.Chart
{
    class ChartTitleButtonUpdater : ChartVisibleUpdater
    {
    }
}
