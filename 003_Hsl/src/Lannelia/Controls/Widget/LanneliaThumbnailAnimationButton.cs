/*
 * Forwards clicks on a thumbnail item's animation button to whichever thumbnail host contains it.
 * The constructor wires Loaded and Unloaded, which attach and detach the Click handler, and
 * Dispose removes those two. On a click the code first looks for a LanneliaThumbnailViewCtrl
 * ancestor, then falls back to a LanneliaThumbnailTreeViewCtrl. It hands the enclosing item's data
 * to that host's OnClickAnimationIcon.
 */
using Hsl.Controls.Widget;
using Hsl.Controls.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Lannelia.Controls.ViewModel;
using Hsl.Controls.Util;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// 섬네일 리스트 컨트롤의 아이템 에니메이션 버튼
    /// </summary>
	public class LanneliaThumbnailAnimationButton : Button, IDisposable
	{
		public LanneliaThumbnailAnimationButton()
		{
			RegisterEvent();
		}

		#region IDisposable Support
		bool disposed = false;

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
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

		#region Event Handlers
		private void LanneliaAnimationButton_Loaded(object sender, RoutedEventArgs e)
		{
			// Subscribing here and removing in Unloaded means clicks are handled only while the
			// button is loaded. Each Loaded and Unloaded pair adds and removes one subscription.
			this.Click += new RoutedEventHandler(LanneliaAnimationButton_Click);
		}

		private void LanneliaThumbnailAnimationButton_Unloaded(object sender, RoutedEventArgs e)
		{
			this.Click -= new RoutedEventHandler(LanneliaAnimationButton_Click);
		}

		private void LanneliaAnimationButton_Click(object sender, RoutedEventArgs e)
		{
			Visual visual = sender as Visual;
			if (visual == null)
				return;

			IHslThumbnailEventHandler eventHandler = HslSearchControl.GetParent(this, typeof(LanneliaThumbnailViewCtrl), true) as IHslThumbnailEventHandler;

			if (eventHandler != null)
			{
				// The list box item is searched from the clicked visual, and its Content is taken
				// as the item data.
				LanneliaThumbnailListBoxItem parentItem = HslSearchControl.GetParent(visual, typeof(LanneliaThumbnailListBoxItem), true) as LanneliaThumbnailListBoxItem;

				if (parentItem == null)
					return;

				HslThumbnailItemBase item = parentItem.Content as HslThumbnailItemBase;

				if (item != null)
				{
					eventHandler.OnClickAnimationIcon(item);
				}
			}
			else
			{
				// Reached only when no list host is found; tree hosts are tried next.
				eventHandler = HslSearchControl.GetParent(this, typeof(LanneliaThumbnailTreeViewCtrl), true) as IHslThumbnailEventHandler;

				if (eventHandler != null)
				{
					LanneliaThumbnailTreeViewItem parentItem = HslSearchControl.GetParent(visual, typeof(LanneliaThumbnailTreeViewItem), true) as LanneliaThumbnailTreeViewItem;

					if (parentItem == null)
						return;

					// Tree view items carry the item data in DataContext rather than Content,
					// unlike the list branch.
					HslThumbnailItemBase item = parentItem.DataContext as HslThumbnailItemBase;

					if (item != null)
					{
						eventHandler.OnClickAnimationIcon(item);
					}
				}
			}
		}
		#endregion // Event Handlers

		#region RegisterEvent
		private void RegisterEvent()
		{
			this.Loaded += new RoutedEventHandler(LanneliaAnimationButton_Loaded);
			this.Unloaded += new RoutedEventHandler(LanneliaThumbnailAnimationButton_Unloaded);
		}

		private void UnregisterEvent()
		{
			this.Loaded -= new RoutedEventHandler(LanneliaAnimationButton_Loaded);
			this.Unloaded -= new RoutedEventHandler(LanneliaThumbnailAnimationButton_Unloaded);
		}
		#endregion
	}
}
