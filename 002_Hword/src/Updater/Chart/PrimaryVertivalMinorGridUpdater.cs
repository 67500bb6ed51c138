/*
 * A chart updater that keeps all of ChartVisibleUpdater's inherited behavior unchanged.
 */
namespace Hword.Updater.Chart
{
	internal class PrimaryVertivalMinorGridUpdater : ChartVisibleUpdater
	{
	}
}
