/*
 * Lazily fills in a thumbnail item's tooltip caption as the tooltip opens. It reads the bound
 * HslThumbnailViewCtrlItem and, if its caption is empty, asks the enclosing
 * LanneliaThumbnailViewCtrl for text by page GUID. The constructor attaches the handler and
 * Dispose detaches it.
 */
using Hsl.Controls.ViewModel;
using System;
using System.Windows.Controls;

using Lannelia.Controls.ViewModel;
using Hsl.Controls.Util;

namespace Lannelia.Controls.Widget
{
	public class LanneliaListBoxItemBorder : Border, IDisposable
	{
		public LanneliaListBoxItemBorder()
		{
			RegisterEvent();
		}

		#region IDisposable Support
		bool disposed = false;

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					UnregisterEvent();
				}

				disposed = true;
			}
		}

		#endregion

		protected void LanneliaListBoxItemBorder_ToolTipOpening(object sender, ToolTipEventArgs e)
		{
			HslThumbnailViewCtrlItem thumbnailViewCtrlItem = this.DataContext as HslThumbnailViewCtrlItem;

			if (thumbnailViewCtrlItem == null)
				return;

			// Once set, the caption stays on the item, so later openings skip the ancestor search.
			// While no LanneliaThumbnailViewCtrl ancestor is found, the caption stays empty and
			// the lookup repeats on the next opening.
			if (string.IsNullOrEmpty(thumbnailViewCtrlItem.Caption))
			{
				LanneliaThumbnailViewCtrl parentThumbnailViewCtrl = HslSearchControl.GetParent(this, typeof(LanneliaThumbnailViewCtrl), true) as LanneliaThumbnailViewCtrl;

				if (parentThumbnailViewCtrl != null)
				{
					thumbnailViewCtrlItem.Caption = parentThumbnailViewCtrl.GetThumbnailTooltip(thumbnailViewCtrlItem.PageGUID);
				}
			}
		}

		#region RegisterEvent
		private void RegisterEvent()
		{
			this.ToolTipOpening += new ToolTipEventHandler(LanneliaListBoxItemBorder_ToolTipOpening);
		}

		private void UnregisterEvent()
		{
			// A new delegate over the same method and target compares equal to the one added in
			// RegisterEvent, so this removes that handler.
			this.ToolTipOpening -= new ToolTipEventHandler(LanneliaListBoxItemBorder_ToolTipOpening);
		}
		#endregion
	}
}
