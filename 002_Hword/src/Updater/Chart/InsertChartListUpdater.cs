/*
 * A chart-insert list whose selected index is always -1.
 */
namespace Hword.Updater.Chart
{
	internal class InsertChartListUpdater : HwordSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}
	}
}
