/*
 * No overrides, so visibility mirrors the enabled state via ChartVisibleUpdater.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hsl.Updater.Chart
{
    class PrimaryHorizontalAxisUpdater : ChartVisibleUpdater
    {
    }
}
