/*
 * Adds nothing to HslCheckableUpdater; all of its behavior is inherited.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
namespace Hsl.Updater.Chart
{
	internal class ChartTrendlineLinearUpdater : HslCheckableUpdater
	{
	}
}
