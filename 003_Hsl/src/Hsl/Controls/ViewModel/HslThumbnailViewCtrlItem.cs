/*
 * Thumbnail item for the main view. It adds a sorter flag, transition time text, hide, move and
 * base-width flags, and a reference to its section. Each flag and the transition text raise
 * PropertyChanged on set; IsSorter and Section do not.
 */
using Lannelia.Controls.ViewModel;
using Talretec.Controls;

namespace Hsl.Controls.ViewModel
{
	/// <summary>
	/// 썸네일창의 아이템 UI
	/// </summary>
	public class HslThumbnailViewCtrlItem : HslThumbnailItemBase
	{
		public bool IsSorter
		{
			get;
			set;
		}

		private string transitionTime;
		public string TransitionTime
		{
			get
			{
				return this.transitionTime;
			}
			set
			{
				this.transitionTime = value;
				this.OnNotifyPropertyChanged("TransitionTime");
			}
		}

		private bool isTransitionTime;
		public bool IsTransitionTime
		{
			get
			{
				return this.isTransitionTime;
			}
			set
			{
				this.isTransitionTime = value;
				this.OnNotifyPropertyChanged("IsTransitionTime");
			}
		}

		private bool isHide;
		public bool IsHide
		{
			get
			{
				return this.isHide;
			}
			set
			{
				this.isHide = value;
				this.OnNotifyPropertyChanged("IsHide");
			}
		}

		public LanneliaSectionItem Section
		{
			get;
			set;
		}

		private bool isMove;
		public bool IsMove
		{
			get
			{
				return isMove;
			}
			set
			{
				isMove = value;
				this.OnNotifyPropertyChanged("IsMove");
			}
		}

		private bool isBaseWidth;
		public bool IsBaseWidth
		{
			get
			{
				return isBaseWidth;
			}
			set
			{
				isBaseWidth = value;
				this.OnNotifyPropertyChanged("IsBaseWidth");
			}
		}

		/// <summary>
		/// Backing fields are set directly, so no events fire except for IsNew. The transition text
		/// starts as 00:00:00 and IsBaseWidth starts true.
		/// </summary>
		public HslThumbnailViewCtrlItem(
            Engine engine, 
            string pageGuid, 
            int pageNumber, 
            bool isSorter, 
            bool isNew = false,
            ItemStyle itemStyle = HslThumbnailViewCtrlItem.ItemStyle.Default)
            : base(engine, pageGuid, pageNumber, itemStyle)
		{
			this.IsSorter = isSorter;
			this.isHide = false;
			this.transitionTime = "00:00:00";
			this.isTransitionTime = false;
			this.isMove = false;
			this.isBaseWidth = true;
			this.IsNew = isNew;
		}

		/// <summary>
		/// Passing false means only the disposed flags are set.
		/// </summary>
		~HslThumbnailViewCtrlItem()
		{
			this.Dispose(false);
		}

		private bool disposed;
		/// <summary>
		/// Drops the section reference and the transition text once, then lets the base release its
		/// images.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				if (this.Section != null)
				{
					this.Section= null;
				}
				this.transitionTime = null;
			}
			base.Dispose(disposing);
			this.disposed = true;
		}
	}
}
