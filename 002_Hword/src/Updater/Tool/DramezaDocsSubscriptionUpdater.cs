/*
 * Shows the subscription widget only when the engine's IsShowAdView is set, and gives the
 * separator found under the widget's parent the same visibility. Nothing changes when the widget
 * is null or no frame is current.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword;

namespace Hword.Updater.Tool
{
	internal class DramezaDocsSubscriptionUpdater : HwordUpdater
	{
		protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
		{
			base.OnVisible(widget);
			if (widget == null || widget.Engine.FrameSite.CurrentFrame == null)
				return;

			if (widget.Engine.IsShowAdView)
				widget.Visibility = AttrType.Visibility.Visible;
			else
				widget.Visibility = AttrType.Visibility.Collapsed;

			ITalretecView separator = widget.Parent.Find("IDC_DramezaDocsSubscriptionSeparator", false);
			if (separator != null)
				separator.Visibility = widget.Visibility;
		}
	}
}
