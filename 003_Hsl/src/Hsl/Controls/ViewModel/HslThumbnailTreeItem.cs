/*
 * A thumbnail item that can hold child items in Layouts and point back to a MasterItem, with a
 * preserve marker image and flags. The Layouts getter creates an empty collection on first use, so
 * the add, insert, remove and lookup helpers all work on a new item. Lookups by page id scan
 * Layouts in order and act on the first child whose PageGUID matches.
 */
using System.Collections.ObjectModel;
using Talretec.Controls;

namespace Hsl.Controls.ViewModel
{
	/// <summary>
    /// 썸네일창의 아이템 UI
    /// </summary>
	public class HslThumbnailTreeItem : HslThumbnailItemBase
	{
		private Image preserveImage;
		/// <summary>
		/// Same lazy, reference-counted pattern as the base marker images, using the keep-master
		/// icon. Dispose sets it to null, which disposes the held image.
		/// </summary>
		public Image PreserveImage
		{
			get
			{
				if (this.preserveImage == null)
				{
					this.preserveImage = this.Engine.ImageManager.GetImage("ic_keepmaster.png");
					if (this.preserveImage != null) { ++this.preserveImage.RefCount; }
				}
				return this.preserveImage;
			}
			set
			{
				if (this.preserveImage != value)
				{
					if (this.preserveImage != null)
					{
						this.preserveImage.Dispose();
					}
					this.preserveImage = value;
					if (this.preserveImage != null) { ++this.preserveImage.RefCount; }
				}
			}
		}

		private bool isPreserve;
		public bool IsPreserve
		{
			get
			{
				return this.isPreserve;
			}
			set
			{
				this.isPreserve = value;
				this.OnNotifyPropertyChanged("IsPreserve");
			}
		}

		private bool isVisiblePreserve;
		public bool IsVisiblePreserve
		{
			get
			{
				return this.isVisiblePreserve;
			}
			set
			{
				this.isVisiblePreserve = value;
				this.OnNotifyPropertyChanged("IsVisiblePreserve");
			}
		}

		private bool isLayout;
		public bool IsLayout
		{
			get
			{
				return this.isLayout;
			}
			set
			{
				this.isLayout	 = value;
				this.OnNotifyPropertyChanged("IsLayout");
			}
		}

		private ObservableCollection<HslThumbnailTreeItem> layouts;
		public ObservableCollection<HslThumbnailTreeItem> Layouts
		{
			get
			{
				if (this.layouts == null)
				{
					this.layouts = new ObservableCollection<HslThumbnailTreeItem>();
				}
				return this.layouts;
			}
			// Replaces the collection without a change event. A null assigned here is recreated
			// empty on the next get.
			set
			{
				this.layouts = value;
			}
		}

		/// <summary>
		/// The reference is kept as set, with no change event. Dispose only drops it and does not
		/// dispose the master.
		/// </summary>
		private HslThumbnailTreeItem masterItem;
		public HslThumbnailTreeItem MasterItem
		{
			get
			{
				return this.masterItem;
			}
			set
			{
				this.masterItem = value;
			}
		}

		/// <summary>
		/// Always uses ItemStyle.Default and starts with no master; IsVisiblePreserve starts true.
		/// </summary>
		public HslThumbnailTreeItem(Engine engine, string pageGuid, int pageNumber, bool isLayout) : 
			base(engine, pageGuid, pageNumber, HslThumbnailItemBase.ItemStyle.Default)
		{
			this.isPreserve = false;
			this.isLayout = isLayout;
			this.MasterItem = null;
			this.isVisiblePreserve = true;
		}

		/// <summary>
		/// Passing false means only the disposed flags are set and no managed members are touched.
		/// </summary>
		~HslThumbnailTreeItem()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// This flag is separate from the base class flag, so this level's cleanup runs once and
		/// then base.Dispose applies its own guard.
		/// </summary>
		private bool disposed;
		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				PreserveImage = null;
				if(this.layouts != null)
				{
					// Clearing detaches the children from this item but does not dispose them.
					this.layouts.Clear();
					this.layouts = null;
				}
				if (this.masterItem != null)
				{
					this.masterItem = null;
				}
			}
			base.Dispose(disposing);
			this.disposed = true;
		}

		public void Clear()
		{
			this.Layouts.Clear();
		}

		public void AddItem(HslThumbnailTreeItem item)
		{
			this.Layouts.Add(item);
		}

		public void InsertItem(HslThumbnailTreeItem item, int index)
		{
			// ObservableCollection.Insert throws ArgumentOutOfRangeException unless index is
			// between 0 and Count inclusive.
			this.Layouts.Insert(index, item);
		}

		public void RemoveItem(HslThumbnailTreeItem item)
		{
			this.Layouts.Remove(item);
		}

		public void RemoveItem(string pageID)
		{
			// The match is removed only after the loop, because changing the collection inside
			// foreach would throw. Only the first match goes, and no match leaves the list
			// unchanged.
			HslThumbnailTreeItem removeItem = null;
			foreach(HslThumbnailTreeItem item in this.Layouts)
			{
				if(item.PageGUID == pageID)
				{
					removeItem = item;
					break;
				}
			}

			if (removeItem != null)
			{
				this.Layouts.Remove(removeItem);
			}
		}

		public int IndexOf(HslThumbnailTreeItem item)
		{
			if(this.Layouts == null)
			{
				return -1;
			}
			return this.Layouts.IndexOf(item);
		}

		public HslThumbnailTreeItem GetItemAt(int index)
		{
			if (this.Layouts == null)
			{
				return null;
			}
			// An out-of-range index gives null instead of throwing; for example, index 2 with two
			// children returns null.
			if(index < 0 || index >= this.Layouts.Count)
			{
				return null;
			}
			return this.Layouts[index];
		}

		/// <summary>
		/// Returns the first child whose PageGUID equals pageID, or null.
		/// </summary>
		public HslThumbnailTreeItem GetItemAt(string pageID)
		{
			if (this.Layouts == null)
			{
				return null;
			}
			foreach (HslThumbnailTreeItem item in this.Layouts)
			{
				if (item.PageGUID == pageID)
				{
					return item;
				}
			}
			return null;
		}
	}
}
