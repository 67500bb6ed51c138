/*
 * A tree item for one Favorites folder or shortcut. It holds the Url and relays the impl's
 * Selected event as its own, with itself as sender.
 */
using System.Windows;

using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
	public sealed class BookmarkItem : TreeViewItem
	{
		public event RoutedEventHandler Selected;

		public string Url { get; set; }

		private BookmarkItem(Engine engine) : base(engine) { }

		public static BookmarkItem Create(Engine engine)
		{
			BookmarkItem item = new BookmarkItem(engine);
			item.Init();
			return item;
		}

		private bool disposed;
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// 컨트롤 종속적인 Release
				this.UnregisterEvent();
			}

			// 리소스 관리
			base.Dispose(disposing);
			this.disposed = true;
		}

		private void UnregisterEvent()
		{
			if(impl != null)
				impl.Selected -= impl_Selected;
			Selected.Dispose();
		}

		/// <summary>
		/// On the first call, builds an icon-and-text item that starts expanded.
		/// </summary>
		public override TreeViewItemImpl GetImpl()
		{
			if (impl == null)
			{
				impl = new TreeViewItemImpl(this);
				impl.TreeViewItemStyle = TreeViewItemStyle.IconText;
				impl.IsExpanded = true;
				impl.Selected += impl_Selected;
			}
			return impl;
		}

		private void impl_Selected(object sender, RoutedEventArgs e)
		{
			if (!IsEventLock && Selected != null)
				Selected(this, e);
			// The event is marked handled even when the lock suppresses the relay, so a selection
			// does not bubble up to parent tree items.
			e.Handled = true;
		}
	}
}
