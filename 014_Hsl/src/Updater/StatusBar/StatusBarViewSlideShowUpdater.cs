/*
 * Adds nothing to StatusBarViewModeUpdater and inherits its view-mode visibility and update rules.
 */
namespace Hsl.Updater.StatusBar;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

internal class StatusBarViewSlideShowUpdater : StatusBarViewModeUpdater
{
}
