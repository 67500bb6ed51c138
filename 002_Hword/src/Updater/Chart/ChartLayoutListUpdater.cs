/*
 * Supplies an owner-drawn list of chart layouts drawn at 68 by 50, with updates dispatched at
 * ContextIdle priority. The item count and group index come from the UI helper and fall to 0
 * without one. The selected index is always -1.
 */
using System.Windows.Threading;

namespace Hword.Updater.Chart
{
	internal class ChartLayoutListUpdater : HwordListOwnerDrawUpdater
	{
		public ChartLayoutListUpdater()
		{
			ImageWidth = 68;
			ImageHeight = 50;
		}

		protected override DispatcherPriority GetDispatcherPriority()
		{
			return DispatcherPriority.ContextIdle;
		}

		protected override int OnGetItemCount(string id)
		{
			var helper = HwordFrame.GetUIHelper();
			if (null == helper)
			{
				return 0;
			}
			return helper.GetChartLayoutCount();
		}

		protected override int OnGetGroupIndex(string id)
		{
			var helper = HwordFrame.GetUIHelper();
			if (null == helper)
			{
				return 0;
			}
			return helper.GetChartLayoutGroupIndex();
		}

		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}
	}
}
