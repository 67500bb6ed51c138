/*
 * Shows a widget only while the active frame's selection is a chart. A forced update always hides
 * it. The visibility pass hides it for any other selection type, but leaves it unchanged when
 * there is no widget, active frame or marker.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hword.Updater.Chart
{
	internal class ChartSelectedComboGroupUpdater : HwordUpdater
	{
		protected override void ForcedUpdate(Widget widget)
		{
			widget.Visibility = AttrType.Visibility.Hidden;
		}

		protected override void OnVisible(Widget widget)
		{
			if (null == widget)
			{
				return;
			}
			HwordFrame frame = HwordFrameManager.Instance.ActiveFrame;
			if (null == frame)
			{
				return;
			}
			var marker = frame.Marker;
			if (null == marker)
			{
				return;
			}
			var type = marker.GetSelectionType();
			if (type == HwordAppModule.SelectionType.eSelectionChart)
			{
				widget.Visibility = AttrType.Visibility.Show;
			}
			else
			{
				widget.Visibility = AttrType.Visibility.Hidden;
			}
		}
	}
}
