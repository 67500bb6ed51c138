/*
 * Defines a tab item view that wraps a lazily built native tab item with up to four positioned
 * child views, plus an event args type that reports which item is selected. GetImpl creates the
 * native item, wires its splitter, split-state, closing and mouse events back into this view, and
 * gives both the same new Guid. A close from the native side runs Close, which raises the public
 * Closing event. Unless a handler marks the event handled, Close then removes the item from its
 * owning tab, refocuses that tab and disposes the item. The owning tab must be set through Tab
 * before the item is closed or asked for scroll bars.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// Holds the item passed in at construction and only exposes it for reading afterwards.
    /// </summary>
    public class TabSelectionChangedEventArgs : EventArgs
    {
        private DocumentTabItem selectedTabItem;
        public TabSelectionChangedEventArgs(DocumentTabItem selectedTabItem)
        {
            this.selectedTabItem = selectedTabItem;
        }
        public DocumentTabItem SelectedTabItem
        {
            get { return selectedTabItem; }
        }
    }

    /// <summary>
    /// 중분류 탭 Item
    /// </summary>
    public class DocumentTabItem : View
    {
        private Native.DocumentTabItemImpl impl;
        private DocumentTab tab;
        bool disposed = false;

        /// <summary>
        /// The four positions a child view can occupy; each value is passed to the native item to
        /// pick the slot for SetView, GetView, RemoveView and GetViewSize.
        /// </summary>
        public enum ViewPos
        {
            LeftTop,
            LeftBottom,
            RightTop,
            RightBottom,
        }


        /// <summary>
        /// The setter is public but the getter is private, so outside code can assign the owning
        /// tab while only this class reads it; the scroll-bar lookups and Close depend on it being
        /// set.
        /// </summary>
        public DocumentTab Tab { private get { return tab; } set { tab = value; } }
        public string Caption
        {
            get
            {
                return GetImpl().Caption;
            }
            set
            {
                GetImpl().Caption = value;
            }
        }

        /// <summary>
        /// Write-only pass-through to the native item.
        /// </summary>
        public System.Windows.Media.SolidColorBrush CaptionColor
        {
            set
            {
                GetImpl().CaptionColor = value;
            }
        }

        /// <summary>
        /// Split state is only read from the native item; this view never sets it and learns of
        /// changes through SplitStateChanged.
        /// </summary>
        public bool IsRowSplitted
        {
            get
            {
                return GetImpl().IsRowSplitted;
            }
        }
        public bool IsColumnSplitted
        {
            get
            {
                return GetImpl().IsColumnSplitted;
            }
        }

        /// <summary>
        /// Free slot for caller data; if it implements IDisposable, Dispose disposes it and clears
        /// it, so this item takes ownership of anything disposable stored here.
        /// </summary>
        public object Tag { get; set; }

        public bool EnableTabClose
        {
            get
            {
                return GetImpl().EnableTabClose;
            }
            set
            {
                GetImpl().EnableTabClose = value;
            }
        }

        public void EnableNativeViews(bool enable)
        {
            GetImpl().EnableNativeViews(enable);
        }

        public event Native.ItemEventHandler<bool> SplitStateChanged;
        public event EventHandler RowSplitterDragCompleted;
        public event EventHandler ColSplitterDragCompleted;
        /// <summary>
        /// Raised by Close before the item is removed; a handler can set Handled on the args to
        /// keep the item open.
        /// </summary>
        public event RoutedEventHandler Closing;

        public DocumentTabItem(Engine engine)
            : base(engine)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2215:Dispose methods should call base class dispose", Justification = "Document Class")]
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup detaches events, forgets the owning tab, then disposes Tag and the
            // native item, in that order; the disposed flag turns repeat calls into no-ops.
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
                tab = null;
				if (this.Tag is IDisposable)
				{
					(this.Tag as IDisposable).Dispose();
					this.Tag = null;
				}
				
                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Detaches the five handlers that GetImpl attaches, including the mouse handler, then
        /// passes the public events to Dispose whether or not the native item was ever built.
        /// </summary>
        void UnregisterEvent()
        {
            if (this.impl != null)
            {
                impl.RowSplitterDragCompleted -= impl_RowSplitterDragCompleted;
                impl.ColSplitterDragCompleted -= impl_ColSplitterDragCompleted;
                impl.SplitStateChanged -= impl_SplitStateChanged;
                impl.Closing -= impl_Closing;
                impl.MouseLeftButtonUp -= impl_MouseLeftButtonUp;
            }
            SplitStateChanged.Dispose();
            RowSplitterDragCompleted.Dispose();
            ColSplitterDragCompleted.Dispose();
            Closing.Dispose();
        }

        public override Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            if (id == this.Id)
                return this;

            return null;
        }

        public override void Update(int flag)
        {
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        public virtual void SetView(ViewPos viewPos, FrameworkElement view)
        {
            GetImpl().SetView(viewPos, view);
        }

        public System.Windows.FrameworkElement GetView(ViewPos viewPos)
        {
            return GetImpl().GetView(viewPos);
        }

        public virtual void RemoveView(ViewPos viewPos)
        {
            GetImpl().RemoveView(viewPos);
        }

        /// <summary>
        /// Empty hooks for subclasses; SetFocusedView also runs on every left mouse button release
        /// that the native item reports.
        /// </summary>
        public virtual void SetFocusedView()
        {
        }
        public virtual void SetCheckedState(bool isChecked)
        {
        }

        void impl_RowSplitterDragCompleted(object sender, RoutedEventArgs e)
        {
            if (RowSplitterDragCompleted != null)
                RowSplitterDragCompleted(this, e);
        }
        void impl_ColSplitterDragCompleted(object sender, RoutedEventArgs e)
        {
            if (ColSplitterDragCompleted != null)
                ColSplitterDragCompleted(this, e);
        }
        void impl_SplitStateChanged(object sender, ItemEventArgs<bool> isRowSplitState)
        {
            if (SplitStateChanged != null)
                SplitStateChanged(this, isRowSplitState);
        }

        /// <summary>
        /// A close request from the native item goes through Close, so it follows the same cancel
        /// and removal steps as a call from code.
        /// </summary>
        void impl_Closing(object sender, RoutedEventArgs e)
        {
            this.Close(e);
        }

        void impl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SetFocusedView();
        }

        public Size GetViewSize(ViewPos viewPos)
        {
            return GetImpl().GetViewSize(viewPos);
        }

        /// <summary>
        /// Lets callers raise the splitter events themselves, with empty args instead of routed
        /// ones.
        /// </summary>
        public void OccurRowSplitterDragCompletedEvent()
        {
            if (RowSplitterDragCompleted != null)
                RowSplitterDragCompleted(this, EventArgs.Empty);
        }
        public void OccurColSplitterDragCompletedEvent()
        {
            if (ColSplitterDragCompleted != null)
                ColSplitterDragCompleted(this, EventArgs.Empty);
        }

        /// <summary>
        /// Scroll bars belong to the owning tab, so this only forwards the column or row index and
        /// needs Tab to be set.
        /// </summary>
        public ScrollBarImpl GetHorizScrollBar(int col)
        {
            return this.Tab.GetHorizScrollBar(col);
        }

        public ScrollBarImpl GetVertScrollBar(int row)
        {
            return this.Tab.GetVertScrollBar(row);
        }

        public double GetRowSplitValue()
        {
            return GetImpl().CurrentRowSplitValue;
        }

        public double GetCoumnSplitValue()
        {
            return GetImpl().CurrentColumnSplitValue;
        }

        /// <summary>
        /// Order matters: handlers see the item while it is still attached to its tab. Only when no
        /// handler sets e.Handled is the item removed from the tab, the tab's focus updated and the
        /// item disposed, after which tab and impl are null and the item must not be used again.
        /// </summary>
        public void Close(System.Windows.RoutedEventArgs e)
        {
            if (Closing != null)
                Closing(this, e);

            if (e.Handled == false)
            {
                tab.Remove(this);
                tab.SetFocusedView();

                this.Dispose();
            }
        }

        /// <summary>
        /// The first call builds the native item with this view's engine, wires the forwarding
        /// handlers and assigns one fresh Guid to both; until something reaches the native item, no
        /// Guid is assigned here.
        /// </summary>
        DocumentTabItemImpl GetImpl()
        {
            if (impl == null)
            {
                impl = new DocumentTabItemImpl(this.Engine);
                impl.RowSplitterDragCompleted += impl_RowSplitterDragCompleted;
                impl.ColSplitterDragCompleted += impl_ColSplitterDragCompleted;
                impl.SplitStateChanged += impl_SplitStateChanged;
                impl.Closing += impl_Closing;
                impl.MouseLeftButtonUp += impl_MouseLeftButtonUp;

                this.Guid = System.Guid.NewGuid().ToString();
                impl.Guid = this.Guid;
            }
            return impl;
        }
    }
}
