/*
 * Shows the text-wrap zone when no chart form is selected (-1) or the chart form is 2, and
 * collapses it for any other form. A null marker returns before visibility is changed.
 */
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using TalretecParameterSetModule;
using HwordAppModule;

namespace Hword.Updater.Shape
{
	class TextWrappUpdater : HwordUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			var frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			if (marker == null)
				return;

			int chartForm = marker.GetSelectedChartForm();
			// Example: form 5 collapses the zone, while form 2 or no chart keeps it visible.
			if (chartForm == 2 || chartForm == -1)
			{
				widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
			}
			else
			{
				widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
			}
		}
	}
}
