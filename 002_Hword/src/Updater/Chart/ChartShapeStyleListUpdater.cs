/*
 * Owner-draws a fixed list of 42 chart shape styles at 54 by 54; a forced update runs the base
 * OnUpdate with flag -1.
 */
using Talretec.Controls.Widgets;

namespace Hword.Updater.Chart
{
	internal class ChartShapeStyleListUpdater : HwordListOwnerDrawUpdater
	{
		public ChartShapeStyleListUpdater()
		{
			ImageWidth = 54;
			ImageHeight = 54;
		}

		protected override int OnGetItemCount(string id)
		{
			return 42;
		}

		protected override void ForcedUpdate(Widget widget)
		{
			base.OnUpdate(widget, -1);
		}
	}
}
