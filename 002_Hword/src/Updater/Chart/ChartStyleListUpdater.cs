/*
 * Owner-draws the chart style list at 70 by 55 with DPI scaling applied, all in group 0. The item
 * count comes from the UI helper and the selection from the active frame's marker. A missing
 * helper gives no items, and a missing frame or marker gives -1. A forced update runs the base
 * OnUpdate with flag -1.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.Chart
{
	internal class ChartStyleListUpdater : HwordListOwnerDrawUpdater
	{
		public ChartStyleListUpdater()
		{
			ImageWidth = 70;
			ImageHeight = 55;
			ApplyDPI = true;
		}

		protected override int OnGetItemCount(string id)
		{
			var helper = HwordFrame.GetUIHelper();
			if (null == helper)
			{
				return 0;
			}
			return helper.GetChartStyleCount();
		}

		protected override int OnGetGroupIndex(string id)
		{
			return 0;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (null == frame)
			{
				return -1;
			}
			var marker = frame.Marker;
			if (null == marker)
			{
				return -1;
			}
			return marker.GetChartStyleIndex();
		}

		protected override void ForcedUpdate(Widget widget)
		{
			base.OnUpdate(widget, -1);
		}
	}
}
