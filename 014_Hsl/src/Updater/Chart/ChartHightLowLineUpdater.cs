/*
 * Empty subclass; its behavior comes entirely from ChartVisibleUpdater.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using Talretec;
namespace Hsl.Updater.Chart
{
	internal class ChartHightLowLineUpdater : ChartVisibleUpdater
	{
	}
}
