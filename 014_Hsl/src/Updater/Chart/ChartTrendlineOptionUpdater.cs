/*
 * Enables the widget only when the current frame reports action 47672 as enabled. With no current
 * frame, the widget is left unchanged.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using Talretec.Controls.Widgets;
namespace Hsl.Updater.Chart
{
	internal class ChartTrendlineOptionUpdater : HslUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			HslFrame frmFrame = HslApp.Instance.Current;
			if (frmFrame == null)
				return;

			widget.IsEnabled = frmFrame.IsEnabledAction(47672, true);
		}
	}
}
