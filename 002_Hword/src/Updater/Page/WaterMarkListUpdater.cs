/*
 * Describes the watermark gallery to the owner-draw list base: each image is 128 by 168, no item
 * is reported as selected, and the item count is asked from the frame engine's watermark preview
 * utility on every call.
 */
using Talretec.Foundation;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HwordAppModule;

namespace Hword.Updater.Page
{
	class WaterMarkListUpdater : HwordListOwnerDrawUpdater
	{
		public WaterMarkListUpdater() : base()
		{
			ImageWidth = 256 / 2;
			ImageHeight = 336 / 2;
		}

		protected override int OnGetItemCount(string id)
		{
			int item_count = 
				HwordApp.Instance.FrameEngine.WaterMarkPreviewUtil.GetItemCount();

			return item_count;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}
	}
}
