/*
 * Keeps the spelling command hidden: IsVisible returns false for every widget, so OnVisible
 * collapses any widget this updater is attached to.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hword;

namespace Hword.Updater.Tool
{
	internal class SpellingDlgUpdater : HwordIsVisibleUpdater
	{
		public override bool IsVisible(Talretec.Controls.Widgets.Widget widget)
		{
			return false;
		}

		protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
		{
			if (!IsVisible(widget))
				widget.Visibility = AttrType.Visibility.Collapsed;
		}
	}
}
