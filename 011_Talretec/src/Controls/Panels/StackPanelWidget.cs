/*
 * Keeps a widget list and a native stack panel in step, so position i in both refers to the same
 * widget. Add and Insert put the widget's native element into the stack and the widget into the
 * list, then set its parent and apply the item margin. Remove, RemoveAt and Clear also dispose
 * what they take out, while Detach and DetachAt return it undisposed. Update refreshes every
 * child, then collapses separators that lead, repeat or trail. Orientation follows Vert, which is
 * vertical by default.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Panels
{
	internal class StackPanelWidget : Panel, IWidgetCollection
	{
		public bool Vert
		{
			get
			{
				return vert;
			}
			set
			{
				vert = value;
				this.GetImpl().Orientation = value ? Orientation.Vertical : Orientation.Horizontal;
			}
		}
		bool vert = true;
		StackPanel stackPanel;

		private StackPanelWidget(Engine engine)
			: base(engine)
		{
		}

		public static StackPanelWidget Create(Engine engine)
		{
			StackPanelWidget panel = new StackPanelWidget(engine);
			panel.Init();
			return panel;
		}

		/// <summary>
		/// The list must exist before anything is added. Setting Vert here also creates the native
		/// stack and gives it vertical orientation.
		/// </summary>
		protected override void Init()
		{
			base.Init();
			this.children = new List<Widget>();
			this.Vert = true;
		}

		List<Widget> children;

		bool disposed;
		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}

			if (null != children && 0 < children.Count)
			{
				foreach (Widget widget in children)
					widget.Dispose();
				children.Clear();
				children = null;
			}
			if (disposing)
			{
				if (null != this.stackPanel)
				{
					this.stackPanel = null;
				}
			}
			base.Dispose(disposing);
			this.disposed = true;
		}

		/// <summary>
		/// An empty id gives null at once. The search is depth-first: each child's id is checked,
		/// then, when descendant is true, that child's subtree, before the next child.
		/// </summary>
		public override ITalretecView Find(string id, bool descendant)
		{
			if (string.IsNullOrEmpty(id))
				return null;
			if (null == this.children)
				return null;
			foreach (Widget widget in this.children)
			{
				if (id == widget.Id)
					return widget;
				if (descendant)
				{
					ITalretecView view = widget.Find(id, descendant);
					if (null != view)
						return view;
				}
			}
			return null;
		}

		/// <summary>
		/// Example with A and B visible: [Sep, A, Sep, Sep, B, Sep]. The first separator has no
		/// visible predecessor and collapses. The fourth follows a visible separator and collapses.
		/// The last one is the final visible item and collapses after the loop. A, the third item
		/// and B stay shown.
		/// </summary>
		public override void Update(int flag)
		{
			base.Update(flag);
			if (this.Visibility != AttrType.Visibility.Visible)
				return;
			Widget lastWidget = null;
			foreach (Widget widget in this.children)
			{
				widget.Update(flag);

				if (widget is Widgets.Separator)
				{
					if (null == lastWidget)
					{
						widget.Visibility = AttrType.Visibility.Collapsed;
						continue;
					}
					else if (lastWidget is Widgets.Separator)
					{
						widget.Visibility = AttrType.Visibility.Collapsed;
						continue;
					}
				}

				// Only visible widgets become the previous item, so a separator that follows
				// hidden items is judged against the last visible one.
				if (AttrType.Visibility.Visible == widget.Visibility)
				{
					lastWidget = widget;
				}
			}

			if (lastWidget is Widgets.Separator)
				lastWidget.Visibility = AttrType.Visibility.Collapsed;
		}

		public override System.Windows.FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}

		/// <summary>
		/// An out-of-range index throws from the list indexer instead of returning null.
		/// </summary>
		public override ITalretecWidget GetAt(int index)
		{
			return this.children[index];
		}

		/// <summary>
		/// A button is converted by ToButton before its native element is taken. The element goes
		/// into the stack and the widget into the list, keeping both at the same index.
		/// </summary>
		public override void Add(ITalretecWidget widget)
		{
			if (widget is Widgets.Button)
				(widget as Widgets.Button).ToButton();

			GetImpl().Children.Add(((widget as Views.View).GetNativeImpl() as System.Windows.UIElement));
			this.children.Add(widget as Widget);
			widget.Parent = this;
			ApplyItemMargin(widget as Widget);
		}

		public override int Count
		{
			get
			{
				return this.children.Count;
			}
		}

		public override List<Widget> Children
		{
			get
			{
				return this.children;
			}
		}

		IList<Widget> IWidgetCollection.Children
		{
			get
			{
				return this.children;
			}
		}

		/// <summary>
		/// Focuses the child whose id matches, or the first child when none matches. An empty panel
		/// or an empty id does nothing.
		/// </summary>
		public void Focus(string id)
		{
			if (this.Children.Count == 0 || string.IsNullOrEmpty(id))
				return;

			foreach (var item in this.Children)
			{
				if (item.Id == id)
				{
					item.Focus();
					return;
				}
			}
			this.Children[0].Focus();
		}

		public void SetKeyboardNavigation(KeyboardNavigationMode mode)
		{
			KeyboardNavigation.SetDirectionalNavigation(GetImpl(), mode);
		}

		/// <summary>
		/// Null widgets are ignored and an index of -1 appends through Add. Any other index inserts
		/// at the same position in both the native children and the list.
		/// </summary>
		public void Insert(int index, Widget widget)
		{
			if (widget == null)
			{
				return;
			}
			if (-1 == index)
			{
				Add(widget);
				return;
			}
			if (widget is Widgets.Button)
				(widget as Widgets.Button).ToButton();
			widget.Parent = this;
			GetImpl().Children.Insert(index, widget.GetNativeImpl());
			this.children.Insert(index, widget);
			ApplyItemMargin(widget);
		}

		/// <summary>
		/// Returns false when DetachAt finds the index out of range; otherwise the detached widget
		/// is disposed.
		/// </summary>
		public bool RemoveAt(int index)
		{
			Widget widget = DetachAt(index);
			if (null != widget)
			{
				widget.Dispose();
				return true;
			}
			return false;
		}

		public void Detach(Widget widget)
		{
			if (widget == null)
			{
				return;
			}
			GetImpl().Children.Remove(widget.GetNativeImpl());
			this.children.Remove(widget);
		}

		/// <summary>
		/// The range check uses the native child count, which equals the list count while the two
		/// stay in step. Example: with 3 children, indexes 0 to 2 pass, while -1 or 3 give null.
		/// </summary>
		public Widget DetachAt(int index)
		{
			if (index < 0 || index > this.GetImpl().Children.Count - 1)
				return null;

			Widget widget = this.children[index];
			this.GetImpl().Children.RemoveAt(index);
			this.children.Remove(widget);
			return widget;
		}

		public void Remove(Widget widget)
		{
			if (widget == null)
			{
				return;
			}
			GetImpl().Children.Remove(widget.GetNativeImpl());
			this.children.Remove(widget);
			widget.Dispose();
		}

		/// <summary>
		/// Compares by reference. The result is -1 for null or for a view not in this panel.
		/// </summary>
		public int FindIndex(Views.View view)
		{
			if (view == null)
				return -1;
			for (int i = 0; i < GetImpl().Children.Count; i++)
			{
				if (this.children[i] == view)
					return i;
			}
			return -1;
		}

		public void Clear()
		{
			if (null != this.children)
			{
				foreach (Widget widget in this.children)
					widget.Dispose();
				this.children.Clear();
				GetImpl().Children.Clear();
			}
		}

		private void SetOrientation(bool vert)
		{
			this.Vert = vert;
		}

		/// <summary>
		/// The stack is created on first request and the same instance is returned from then on;
		/// GetNativeImpl returns it as well.
		/// </summary>
		StackPanel GetImpl()
		{
			if (null == this.stackPanel)
			{
				this.stackPanel = new StackPanel();
			}
			return this.stackPanel;
		}
	}
}
