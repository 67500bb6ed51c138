/*
 * Wraps a lazily created native OwnerDrawWidgetImpl and re-raises its load, click and mouse events
 * with the widget as sender. The same GetImpl call that first creates the native element also
 * attaches every relay handler. Each render event first draws the optional bitmap, then calls the
 * virtual OnRender so derived widgets paint on top. Derived classes read skin values through typed
 * getters that look keys up in the engine's skin dictionary. Dispose detaches the relays and
 * disposes the native element before the base class is disposed.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Foundation;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Talretec.Controls.Widgets
{
	///////////////////////////////////////////////////////////////////////////
	/// <summary>OwnerDraw를 베이스로 그림을 그리는 기능도 추가되는 위젯의 베이스 클래스</summary>
	public abstract class OwnerDrawWidget : Widget
	{
		//---------
		// Query
		//---------
		private OwnerDrawWidgetImpl impl = null;
		/// <summary>
		/// Set only after base.Dispose returns, so a repeated Dispose call returns at once and does
		/// not detach or dispose anything twice.
		/// </summary>
		private bool disposed = false;
		//---------------------------------------------------------------------
		public string ToolTip
		{
			get { return GetImpl().ToolTip as string; }
			set { GetImpl().ToolTip = value; }
		}

		//---------------------------------------------------------------------
		public bool BorderVisibility
		{
			get { return GetImpl().BorderVisibility; }
			set { GetImpl().BorderVisibility = value; }
		}

		//---------------------------------------------------------------------
		public bool Checkable
		{
			get { return GetImpl().Checkable; }
			set { GetImpl().Checkable = value; }
		}

		//---------------------------------------------------------------------
		public bool IsChecked
		{
			get { return GetImpl().IsChecked; }
			set
			{
				IsEventLock = true; // 이벤트가 발생하지 않도록 한다.
				GetImpl().IsChecked = value;
				IsEventLock = false;
			}
		}

		//---------------------------------------------------------------------
		// 반올림 형태로 짤리는걸 방지하기 위해서 Floor 처리
		private Rect bounds;
		/// <summary>
		/// Only Width and Height are updated on each read, so X and Y keep the field's default of
		/// 0. For example, a RenderSize of 100.7 x 20.5 gives a Rect of 0,0,100,20.
		/// </summary>
		protected Rect Bounds
		{
			get
			{
				this.bounds.Width = Math.Floor(GetImpl().RenderSize.Width);
				this.bounds.Height = Math.Floor(GetImpl().RenderSize.Height);

				return this.bounds;
			}
		}

		/// <summary>
		/// Init sets this to true, so a bitmap is scaled into Bounds unless a caller turns it off.
		/// </summary>
		public bool IsStretch { get; set; }

		private BitmapSource bitmapSource = null;
		/// <summary>
		/// Write-only. Every assignment, including null, requests a redraw, so the next render
		/// event draws the new bitmap or no bitmap at all.
		/// </summary>
		public BitmapSource Source 
		{
			set
			{
				this.bitmapSource = value;
				InvalidateVisual();
			}
		}

		//---------------------------------------------------------------------
		public double? DefaultWidth { set { this.GetImpl().DefaultWidth = value; } }
		public double? DefaultHeight { set { this.GetImpl().DefaultHeight = value; } }

		//---------
		// Events
		//---------
		public event RoutedEventHandler Loaded;
		public event RoutedEventHandler Clicked;
		public event System.Windows.Input.MouseButtonEventHandler DownClicked;
		public event System.Windows.Input.MouseEventHandler MouseMove;
		public event System.Windows.Input.MouseButtonEventHandler MouseLeftButtonDown;
		public event System.Windows.Input.MouseButtonEventHandler MouseLeftButtonUp;
		public event System.Windows.Input.MouseEventHandler MouseLeave;


		//---- ctors ----
		protected OwnerDrawWidget(Engine engine) : base(engine) {}

		//---------------------------------------------------------------------
		protected override void Init()
		{
			base.Init();

			// BorderVisibility goes through GetImpl, so Init is where the native element is first
			// created and the relay handlers are first attached.
			BorderVisibility = false;
			this.IsStretch = true;
		}

		//---------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				// Runs while this.impl is still set, because UnregisterEvent reads impl to detach
				// handlers and impl is nulled just below.
				UnregisterEvent();

				this.bitmapSource = null;

				if (this.impl != null)
				{
					this.impl.Dispose();
					this.impl = null;
				}
			}

			base.Dispose(disposing);

			disposed = true;
		}

		//---------------------------------------------------------------------
		private void UnregisterEvent()
		{
			if (this.impl != null)
			{
				this.impl.Loaded					-= impl_Loaded;
				this.impl.RenderEventOccured		-= impl_OnRender;
				this.impl.Clicked					-= impl_Clicked;
				this.impl.DownClicked				-= impl_DownClicked;
				this.impl.MouseMove					-= impl_MouseMove;
				this.impl.MouseLeftButtonDown		-= impl_MouseLeftButtonDown;
				this.impl.MouseLeftButtonUp			-= impl_MouseLeftButtonUp;
				this.impl.MouseLeave				-= impl_MouseLeave;
			}

			Loaded.Dispose();
			Clicked.Dispose();
			DownClicked.Dispose();
		}

		//---------
		// ITalretecView
		//---------
		public override bool IsSupportMnemonic { get { return false; } }
		/// <summary>
		/// Only this widget's own Id matches; descendant is ignored and no child is searched.
		/// </summary>
		public override ITalretecView Find(string id, bool descendant)
		{
			return (id == Id) ? this : null;
		}

		//---------
		// native Impl
		//---------
		public override System.Windows.FrameworkElement GetNativeImpl() { return GetImpl(); }

		//---------
		// Mnemonic
		//---------
		public override Controls.Manager.IMnemonicContainer DoMnemonic()
		{
			// MnemonicManager에 의해서 자동으로 클릭되지 않장... 따라서, Invoke를 해준다.
			if (this.Clicked != null)
				this.Clicked.Invoke(this, null);

			// Clicked has already been raised above with null event args, unlike clicks relayed by
			// impl_Clicked, which pass the native RoutedEventArgs.
			return base.DoMnemonic();
		}

		//---------
		// Impl.EventHander ==> this.EventHander
		//---------
		protected virtual void OnRender(DrawingContext dc) { }

		//---------
		private void impl_Loaded(object sender, RoutedEventArgs e)
		{
			// Each relay passes this widget rather than the native element as sender, and does
			// nothing when no handler is attached.
			if (this.Loaded != null)
				this.Loaded.Invoke(this, e);
		}

		//---------
		private void impl_OnRender(object sender, ItemEventArgs<DrawingContext> e)
		{
			// 기본 이미지 그림
			if (this.bitmapSource != null)
			{
				if (!IsStretch && this.bitmapSource != null)
				{
					// The natural size comes from the bitmap's pixel dimensions converted by
					// CoordinateUtil.PixelToDip and then truncated by the int cast. A conversion
					// result of 133.7 draws 133 units wide, anchored at the top-left.
					e.EventData.DrawImage(this.bitmapSource, new Rect(0, 0, (int)CoordinateUtil.PixelToDip(this.bitmapSource.PixelWidth), (int)CoordinateUtil.PixelToDip(this.bitmapSource.PixelHeight)));
				}
				else
				{
					// The stretched case uses the floored Bounds, so the image fills the whole
					// render area without spilling past it.
					e.EventData.DrawImage(this.bitmapSource, this.Bounds);
				}
			}

			// Called after the bitmap is drawn, whether or not a bitmap is set, so derived drawing
			// always lands on top of the image.
			OnRender(e.EventData);
		}

		//---------
		private void impl_Clicked(object sender, RoutedEventArgs e)
		{
			if (this.Clicked != null)
				this.Clicked.Invoke(this, e);
		}

		//---------
		private void impl_DownClicked(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (this.DownClicked != null)
				this.DownClicked.Invoke(this, e);
		}

		//---------
		private void impl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if (this.MouseMove != null)
				this.MouseMove(this, e);
		}

		//---------
		private void impl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (this.MouseLeftButtonDown != null)
				this.MouseLeftButtonDown(this, e);
		}

		//---------
		private void impl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (this.MouseLeftButtonUp != null)
				this.MouseLeftButtonUp(this, e);
		}

		//---------
		private void impl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if (this.MouseLeave != null)
				this.MouseLeave(this, e);
		}

		//---------------------------------------------------------------------
		public void InvalidateVisual() { GetImpl().InvalidateVisual(); }

		//---------------------------------------------------------------------
		protected double GetDouble(string key)
		{
			// GetResource returns null for a missing or empty key. Unboxing null into double,
			// Thickness or Color throws NullReferenceException, while GetPen and
			// GetSolidColorBrush simply return null.
			return (double)GetResource(key);
		}

		//---------------------------------------------------------------------
		protected System.Windows.Thickness GetThickness(string key)
		{
			return (System.Windows.Thickness)GetResource(key);
		}

		//---------------------------------------------------------------------
		protected System.Windows.Media.Color GetColor(string key)
		{
			return (System.Windows.Media.Color)GetResource(key);
		}

		//---------------------------------------------------------------------
		protected System.Windows.Media.Pen GetPen(string key)
		{
			return (System.Windows.Media.Pen)GetResource(key);
		}

		//---------------------------------------------------------------------
		protected System.Windows.Media.SolidColorBrush GetSolidColorBrush(string key)
		{
			return (System.Windows.Media.SolidColorBrush)GetResource(key);
		}

		//---------------------------------------------------------------------
		private OwnerDrawWidgetImpl GetImpl()
		{
			// Creates the single native instance on first use and attaches the eight relay
			// handlers only then, so handlers are never attached twice.
			if (this.impl == null)
			{
				this.impl						= new OwnerDrawWidgetImpl();
				this.impl.Loaded				+= impl_Loaded;
				this.impl.RenderEventOccured	+= impl_OnRender;
				this.impl.Clicked				+= impl_Clicked;
				this.impl.DownClicked			+= impl_DownClicked;
				this.impl.MouseMove				+= impl_MouseMove;
				this.impl.MouseLeftButtonDown	+= impl_MouseLeftButtonDown;
				this.impl.MouseLeftButtonUp		+= impl_MouseLeftButtonUp;
				this.impl.MouseLeave			+= impl_MouseLeave;
			}

			return this.impl;
		}

		//---------------------------------------------------------------------
		private object GetResource(string key)
		{
			// Returns null rather than throwing when the key is null, empty or absent from the
			// skin dictionary.
			if (string.IsNullOrEmpty(key) || !Engine.SkinManager.Dic.Contains(key))
				return null;

			return Engine.SkinManager.Dic[key];
		}
	}
}
