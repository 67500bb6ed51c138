/*
 * Holds the bindable state of one thumbnail item: page identity and numbering, marker images and
 * flags, front and back page bitmaps, and zoom and size values. Most setters store the value and
 * then raise PropertyChanged with the property's name. The marker images and the button caption
 * are loaded lazily through Engine, so Engine must be set before those getters run. Dispose(true)
 * releases the held marker images through their setters. Derived items run their own cleanup first
 * and then call this one.
 */
using System;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using Talretec.Controls;

namespace Hsl.Controls.ViewModel
{
	/// <summary>
    /// 썸네일창의 아이템 UI
    /// </summary>
	public class HslThumbnailItemBase: IDisposable, INotifyPropertyChanged
	{
		/// <summary>
		/// How deep a slide item shows its slide; the item takes it where it takes a page number,
		/// which the caller sets right after.
		/// </summary>
		public static class SlideItemViewDepth
		{
			public const int Normal = 0;
		}

		/// <summary>
		/// Has no change event. The lazy getters read ImageManager and StringManager from it, and
		/// Dispose sets it to null.
		/// </summary>
		public Engine Engine
		{
			get;
			set;
		}

		/// <summary>
		/// Identifies the page this item shows, and tree items search their children by it. It has
		/// no change event.
		/// </summary>
		public string PageGUID
		{
			get;
			set;
		}

		private int pageNumber;
		public int PageNumber
		{
			get
			{
				return this.pageNumber;
			}
			set
			{
				this.pageNumber = value;
				this.OnNotifyPropertyChanged("PageNumber");
			}
		}

		private int totalPageNumber;
		public int TotalPageNumber
		{
			get
			{
				return this.totalPageNumber;
			}
			set
			{
				this.totalPageNumber = value;
				this.OnNotifyPropertyChanged("TotalPageNumber");
			}
		}

		/// <summary>
		/// On the first get, the animation icon is taken from Engine.ImageManager and its RefCount
		/// is raised. Setting a different image disposes the old one and raises the new one's
		/// RefCount, so assigning null releases the held image.
		/// </summary>
		private Image animationImage;
		public Image AnimationImage
		{
			get
			{
				if (this.animationImage == null)
				{
					this.animationImage = this.Engine.ImageManager.GetImage("ic_animation.png");
					if (this.animationImage != null) { ++this.animationImage.RefCount; }
				}
				return this.animationImage;
			}
			set
			{
				if (this.animationImage != value)
				{
					if (this.animationImage != null)
					{
						this.animationImage.Dispose();
					}
					this.animationImage = value;
					if (this.animationImage != null) { ++this.animationImage.RefCount; }
				}
			}
		}

		private bool isVisibleAnimation;
		public bool IsVisibleAnimation
		{
			get
			{
				return this.isVisibleAnimation;
			}
			set
			{
				this.isVisibleAnimation = value;
				this.OnNotifyPropertyChanged("IsVisibleAnimation");
				
			}
		}

		/// <summary>
		/// Plain flag with no change event; the constructor starts it at true.
		/// </summary>
		public bool IsDirty
		{
			get;
			set;
		}

		public bool IsAnimationEffect
		{
			get;
			set;
		}

		private string animationButtonCaption = "";
		public string AnimationButtonCaption
		{
			get
			{
				// Null or empty means the caption is not loaded yet, so assigning an empty string
				// makes the next get fetch IDS_AnimationButtonCaption from StringManager again.
				// Setting the caption raises no change event.
				if (string.IsNullOrEmpty(animationButtonCaption))
				{
					animationButtonCaption = this.Engine.StringManager.GetString("IDS_AnimationButtonCaption", false);
				}
				return animationButtonCaption;
			}
			set
			{
				animationButtonCaption = value;
			}
		}

		private string caption;
		public string Caption
		{
			get
			{
				return this.caption;
			}
			set
			{
				this.caption = value;
				this.OnNotifyPropertyChanged("Caption");
			}
		}

		private bool isEdited;
		public bool IsEdited
		{
			get
			{
				return this.isEdited;
			}
			set
			{
				this.isEdited = value;
				this.OnNotifyPropertyChanged("IsEdited");
			}
		}

		/// <summary>
		/// Uses the same lazy, reference-counted pattern as AnimationImage, with the edit icon.
		/// </summary>
		private Image editedMarkeImage;
		public Image EditedMarkeImage
		{
			get
			{
				if (this.editedMarkeImage == null)
				{
					this.editedMarkeImage = this.Engine.ImageManager.GetImage("ic_edit.png");
					if (this.editedMarkeImage != null) { ++this.editedMarkeImage.RefCount; }
				}
				return this.editedMarkeImage;
			}
			set
			{
				if (this.editedMarkeImage != value)
				{
					if (this.editedMarkeImage != null)
					{
						this.editedMarkeImage.Dispose();
					}
					this.editedMarkeImage = value;
					if (this.editedMarkeImage != null) { ++this.editedMarkeImage.RefCount; }
				}
			}
		}

		private bool isAnimation;
		public bool IsAnimation
		{
			get
			{
				return this.isAnimation;
			}
			set
			{
				this.isAnimation = value;
				this.OnNotifyPropertyChanged("IsAnimation");
			}
		}

		private bool isMouseHover;
		public bool IsMouseHover
		{
			get
			{
				return this.isMouseHover;
			}
			set
			{
				this.isMouseHover = value;
				this.OnNotifyPropertyChanged("IsMouseHover");
			}
		}

		private double pageAspectRatio;
		public double PageAspectRatio
		{
			get
			{
				return this.pageAspectRatio;
			}
			set
			{
				this.pageAspectRatio = value;
				this.OnNotifyPropertyChanged("PageAspectRatio");
			}
		}

		// transition 설정 이후 다시 렌더링하기 위해서 사용
		private bool isChangeFrontImage;
		public bool IsChangeFrontImage
		{
			get
			{
				return this.isChangeFrontImage;
			}
			set
			{
				this.isChangeFrontImage = value;
				this.OnNotifyPropertyChanged("IsChangeFrontImage");
			}
		}

		private BitmapSource pageImageFront;
		public BitmapSource PageImageFront
		{
			get
			{
				return this.pageImageFront;
			}
			set
			{
				this.pageImageFront = value;
				// The flag is toggled rather than set to true, so every assignment changes it and
				// raises its event, even when the same bitmap is assigned again. After the
				// constructor's placeholder assignment it is true.
				this.IsChangeFrontImage = !this.IsChangeFrontImage;
				this.OnNotifyPropertyChanged("PageImageFront");
			}
		}

		private BitmapSource pageImageBack;
		public BitmapSource PageImageBack
		{
			get
			{
				return this.pageImageBack;
			}
			set
			{
				this.pageImageBack = value;
				this.OnNotifyPropertyChanged("PageImageBack");
			}
		}

		private double viewZoom;
		public double ViewZoom
		{
			get
			{
				return this.viewZoom;
			}
			set
			{
				this.viewZoom = value;
				this.OnNotifyPropertyChanged("ViewZoom");
			}
		}

		private double baseSizeWidth;
		public double BaseSizeWidth
		{
			get
			{
				return this.baseSizeWidth;
			}
			set
			{
				this.baseSizeWidth = value;
				this.OnNotifyPropertyChanged("BaseSizeWidth");
			}
		}

		private bool isUseZoom;
		public bool IsUseZoom
		{
			get
			{
				return this.isUseZoom;
			}
			set
			{
				this.isUseZoom = value;
				this.OnNotifyPropertyChanged("IsUseZoom");
			}
		}

		/// <summary>
		/// Stored without a change event; starts at 0.
		/// </summary>
		private double infoWidth;
		public double InfoWidth
		{
			get
			{
				return this.infoWidth;
			}
			set
			{
				this.infoWidth = value;
			}
		}

		/// <summary>
		/// A single placeholder bitmap shared by every instance; GetNullBitmap creates it on first
		/// use.
		/// </summary>
		private static BitmapImage nullBitmap;
		/// <summary>
		/// Most fields are written directly, so no events fire. TotalPageNumber, ViewZoom,
		/// PageImageFront and IsNew go through their setters, but no handler can be attached yet.
		/// Engine is assigned first because GetNullBitmap needs Engine.ImageManager.
		/// TotalPageNumber starts equal to pageNumber; for example, 3 gives PageNumber 3 and
		/// TotalPageNumber 3.
		/// </summary>
		public HslThumbnailItemBase(Engine engine, string pageGuid, int pageNumber, ItemStyle itemStyle)
		{
			this.Engine = engine;
			this.PageGUID = pageGuid;
			this.pageNumber = pageNumber;
			this.TotalPageNumber = pageNumber;
			this.isEdited = false;
			this.isAnimation = false;
			this.caption = "";
			this.IsDirty = true;
			this.pageAspectRatio = 1.0;
			this.isMouseHover = false;
			this.ViewZoom = 1.0;
			this.baseSizeWidth = 1.0;
			this.isUseZoom = false;
			this.infoWidth = 0.0;
			this.PageImageFront = this.GetNullBitmap();
			this.isVisibleAnimation = true;
			this.IsAnimationEffect = false;
			this.IsNew = false;
            this.thumbnailItemStyle = itemStyle;
		}

		private bool isNew;
		public bool IsNew
		{
			get
			{
				return this.isNew;
			}
			set
			{
				this.isNew = value;
				this.OnNotifyPropertyChanged("IsNew");
			}
		}

        private ItemStyle thumbnailItemStyle;
        public ItemStyle ThumbnailItemStyle
        {
            get
            {
                return this.thumbnailItemStyle;
            }
            set
            {
                this.thumbnailItemStyle = value;
                this.OnNotifyPropertyChanged("ThumbnailItemStyle");
            }
        }

        /// <summary>
        /// The style is fixed at construction; tree items always pass Default.
        /// </summary>
        public enum ItemStyle
        {
            Default,
            Wrap,
            Presenter,
            ShowPreview,
        };


		#region IDispose
		private bool disposed;
		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// The disposed flag makes any second call return at once.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				// Cleanup goes through the properties rather than the fields. The AnimationImage
				// and EditedMarkeImage setters dispose the held images, and PageImageFront = null
				// also flips IsChangeFrontImage and raises events to any handlers still attached.
				animationButtonCaption = null;
				PageImageBack = null;
				PageImageFront = null;
				caption = null;
				AnimationImage = null;
				EditedMarkeImage = null;
				PageGUID = null;
				Engine = null;
			}
			this.disposed = true;
		}
		#endregion

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged only when a handler is attached; derived items use it for their
		/// own properties too.
		/// </summary>
		protected void OnNotifyPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		/// <summary>
		/// Builds the placeholder once from the full path of basethumbnail.png, with OnLoad
		/// caching. It is frozen so the one instance can be shared by all items. Later calls return
		/// the cached bitmap.
		/// </summary>
		private BitmapImage GetNullBitmap()
		{
			if (nullBitmap == null)
			{
				nullBitmap = new BitmapImage();
				nullBitmap.BeginInit();
				nullBitmap.UriSource = new Uri(this.Engine.ImageManager.GetFullPath("basethumbnail.png"));
				nullBitmap.CacheOption = BitmapCacheOption.OnLoad;
				nullBitmap.CreateOptions = BitmapCreateOptions.DelayCreation;
				nullBitmap.EndInit();
				nullBitmap.Freeze();
			}
			return nullBitmap;
		}

	}
}
