/*
 * Describes the header gallery to the owner-draw list base: a fixed eight items, each image 398 by
 * 118, no item reported as selected (-1), and a forced refresh that runs only while the active
 * frame has a view.
 */
using Talretec.Foundation;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Page
{
	class HeaderListUpdater : HwordListOwnerDrawUpdater
	{
		public HeaderListUpdater() : base()
		{
			// 796 / 2 = 398 and 236 / 2 = 118; both are even, so integer division loses nothing.
			ImageWidth = 796 / 2;
			ImageHeight = 236 / 2;
		}

		protected override int OnGetItemCount(string id)
		{
			int item_count = 8;

			return item_count;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}

		protected override void ForcedUpdate(Widget widget)
		{
			if (HwordFrameManager.Instance.ActiveFrame.ActiveView != null)
				OnUpdate(widget, -1);
			return;
		}
	}
}
