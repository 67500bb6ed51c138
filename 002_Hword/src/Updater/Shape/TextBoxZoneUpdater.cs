/*
 * Shows the text box zone only when no chart form is selected, that is when GetSelectedChartForm
 * returns -1; any chart form collapses it. A null marker returns before visibility is changed.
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
	class TextBoxZoneUpdater : HwordUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			var frame = HwordFrameManager.Instance.ActiveFrame;
			HwordMarkerProxy marker = frame.Marker;
			if (marker == null)
				return;

			int chartForm = marker.GetSelectedChartForm();
			if (chartForm != -1)
			{
				widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapsed;
			}
			else
			{
				widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Visible;
			}
		}
	}
}
