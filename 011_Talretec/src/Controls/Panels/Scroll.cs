/*
 * Wraps a native scrolling element in a widget that holds one child view, and forwards layout,
 * scroll and color settings to that element. It also passes the element's scroll-changed events on
 * to this widget's own handler. The native element is created lazily on first use, and every
 * property here reaches it through GetImpl, so touching any of them creates it. Panel operations
 * such as Add, GetAt and Count go to the child, and only when the child is itself a panel.
 * Instances come from Create, which runs Init after construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;

using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Util;
using System.Windows.Media;

namespace Talretec.Controls.Panels
{
	public sealed class Scroll : Panel
	{
		/// <summary>
		/// These settings can only be written; each goes straight to the native element.
		/// </summary>
		public Double? DefaultWidth { set { GetImpl().DefaultWidth = value; } }
		public Double? DefaultHeight { set { GetImpl().DefaultHeight = value; } }
		public Boolean BorderVisibility { set { GetImpl().BorderVisibility = value; } }
		public ScrollBarVisibility VerticalScrollBarVisibility
		{
			get
			{
				return GetImpl().VerticalScrollBarVisibility;
			}
			set
			{
				GetImpl().VerticalScrollBarVisibility = value;
			}
		}
		public Boolean HasScrollSpace { set { GetImpl().HasScrollSpace = value; } }
		/// <summary>
		/// The base member is hidden with new. Setting a non-null child also points the child's
		/// Parent at this scroll; null is stored without that step.
		/// </summary>
		public new View Child
		{
			get
			{
				return this.GetImpl().Child;
			}
			set
			{
				this.GetImpl().Child = value;
				if (null != value)
					this.GetImpl().Child.Parent = this;
			}
		}
		public Thickness ScrollPadding { set { GetImpl().ScrollPadding = value; } }

		//스크롤속성//
		public Double HorizontalOffset { get { return GetImpl().HorizontalOffset; } }
		public Double VerticalOffset { get { return GetImpl().VerticalOffset; } }
		public Double ScrollableWidth { get { return GetImpl().ScrollableWidth; } }
		public Double ScrollableHeight { get { return GetImpl().ScrollableHeight; } }
		public Double SmallChange { set { GetImpl().SmallChange = value; } }
		public Double LargeChange { set { GetImpl().LargeChange = value; } }
		public Boolean? Vert { get { return GetImpl().Vert; } set { GetImpl().Vert = value; } }

		public ContainerType ContainerType
		{
			get
			{
				return GetImpl().ContainerType;
			}
			set
			{
				GetImpl().ContainerType = value;
			}
		}

		public Color BackgroundColor
		{
			get { return GetImpl().BackgroundColor; }
			set { GetImpl().BackgroundColor = value; }
		}

		private Scroll(Engine engine)
			: base(engine)
		{
		}

		public static Scroll Create(Engine engine)
		{
			Scroll scroll = new Scroll(engine);
			scroll.Init();
			return scroll;
		}

		bool disposed;
		/// <summary>
		/// The disposed flag turns repeated calls into no-ops. The forwarding handler is detached
		/// before the impl is disposed, and impl is nulled, so a later GetNativeImpl would build a
		/// fresh element.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			if (disposing)
			{
				this.UnregisterEvent();
				if (null != impl)
				{
					impl.Dispose();
					impl = null;
				}
			}
			base.Dispose(disposing);
			this.disposed = true;
		}

		private void UnregisterEvent()
		{
			if (null != impl)
				impl.ScrollChanged -= impl_ScrollChanged;
			ScrollChanged.Dispose();
		}

		#region Widget 구현
		public override void Focus()
		{
			if (null != this.Child)
				this.Child.Focus();
		}

		/// <summary>
		/// Checks this scroll's own id, then the child's id, then hands the search to the child
		/// with the same descendant flag. It returns null directly when there is no child.
		/// </summary>
		public override ITalretecView Find(string id, bool descendant)
		{
			if (this.Id == id)
				return this;
			if (this.Child == null)
				return null;
			if (this.Child.Id == id)
				return this.Child;
			return this.Child.Find(id, descendant);
		}

		/// <summary>
		/// A scroll that is not visible, or has no child, skips the update; otherwise the flag goes
		/// unchanged to the single child.
		/// </summary>
		public override void Update(int flag)
		{
			if (this.Visibility != AttrType.Visibility.Visible)
				return;
			if (null == this.Child)
				return;

			this.Child.Update(flag);
		}

		ScrollImpl impl;
		public override System.Windows.FrameworkElement GetNativeImpl()
		{
			if (null == this.impl)
			{
				// The field is assigned before Child is read below, because reading Child goes
				// back through GetImpl and GetNativeImpl. With the field already set, that read
				// returns this new impl instead of recursing.
				this.impl = new ScrollImpl();
				impl.ScrollChanged += impl_ScrollChanged;
				if (null != this.Child)
				{
					impl.Content = this.Child.GetNativeImpl();
				}
			}
			return this.impl;
		}

		public ScrollChangedEventHandler ScrollChanged;
		/// <summary>
		/// The event is raised again with the native sender, so handlers receive the native scroll
		/// element, not this widget, as sender.
		/// </summary>
		private void impl_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (null != ScrollChanged)
				this.ScrollChanged(sender, e);
		}
		#endregion
		#region Panel 인터페이스 구현
		/// <summary>
		/// Any index yields null unless the child is a panel.
		/// </summary>
		public override ITalretecWidget GetAt(int index)
		{
			if (null != this.Child && this.Child is Panel)
			{
				return (this.Child as Panel).GetAt(index);
			}
			return null;
		}

		/// <summary>
		/// The call does nothing unless the child is a panel. After the child panel's Add, Parent
		/// is set to this scroll, replacing whatever the inner Add assigned.
		/// </summary>
		public override void Add(ITalretecWidget widget)
		{
			if (null != this.Child && this.Child is Panel)
			{
				(this.Child as Panel).Add(widget);
				widget.Parent = this;
			}
		}

		/// <summary>
		/// Example: a stack panel child holding three widgets gives 3, a child that is not a panel
		/// gives 1, and no child gives 0.
		/// </summary>
		public override int Count
		{
			get
			{
				if (null != this.Child && this.Child is Panel)
				{
					return (this.Child as Panel).Count;
				}
				if (null != this.Child)
					return 1;
				return 0;
			}
		}

		/// <summary>
		/// Unlike Count and GetAt, this list comes from the native element, not from the child
		/// panel.
		/// </summary>
		public override List<Widget> Children
		{
			get
			{
				return GetImpl().Children;
			}
		}
		#endregion

		private ScrollImpl GetImpl()
		{
			return this.GetNativeImpl() as ScrollImpl;
		}

		/// <summary>
		/// These scroll calls create the native element if it does not exist yet.
		/// </summary>
		public void ScrollToTop()
		{
			GetImpl().ScrollToTop();
		}
		public void ScrollToBottom()
		{
			GetImpl().ScrollToBottom();
		}
		public void ScrollToLeftEnd()
		{
			GetImpl().ScrollToLeftEnd();
		}
		public void ScrollToRightEnd()
		{
			GetImpl().ScrollToRightEnd();
		}
	}
}
