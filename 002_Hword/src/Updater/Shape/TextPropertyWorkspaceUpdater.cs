/*
 * Shows the text property workspace when the marker reports a text box inside the selected shape
 * and collapses it otherwise. A missing frame or marker returns before visibility is changed.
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
	class TextPropertyWorkspaceUpdater : HwordUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			var frame = HwordFrameManager.Instance.ActiveFrame;
			if (frame == null)
				return;

			HwordMarkerProxy marker = frame.Marker;
			if (marker == null)
				return;

			// The test is only about the selected shape containing a text box, not about the
			// selection type.
			if (marker.HasTextboxInSeletedShape())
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
