/*
 * Wraps a lazily created SmartTagImpl popup in a View and keeps its menu items in an observable
 * collection whose add and remove changes are copied into the popup's native item list. The menu
 * is built on demand from XmlText. Opening the tag, or any call to Find, FindMenuItem or
 * FindIndex, runs CreateMenu, which asks LazyViewCreater for child views, updates their mnemonics
 * and wraps each widget child as a menu item through Add. Most layout properties forward to the
 * popup, which GetImpl creates and hooks to its key, open and close handlers on first use. Keys
 * pressed in the popup go to the current frame's mnemonic handling, and Dispose tears the
 * structure down once.
 */
namespace Talretec.Controls.Views
{
    using Talretec.Controls.Manager;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;

    public class SmartTag : View, ILazyView, Talretec.Controls.Manager.IMnemonicContainer
    {
        #region PRIVATE FIELD

        /// <summary>
        /// Created only by GetImpl, which also subscribes its events; Dispose disposes it and sets
        /// it back to null.
        /// </summary>
        private SmartTagImpl impl = null;
        /// <summary>
        /// Null until Items is first read; CreateMenu treats a non-null list as a menu that is
        /// already built.
        /// </summary>
        private ObservableCollection<MenuItemBase> items = null;
        private bool disposed = false;

        /// <summary>
        /// Markup for the lazily built menu; CreateMenu does nothing while it is null, and Dispose
        /// clears it.
        /// </summary>
        private string xmlText;
        /// <summary>
        /// Read through Children; CreateMenu and GetMnemonicItems use it as the source of menu
        /// items and mnemonic entries.
        /// </summary>
        private List<View> children;

        /// <summary>
        /// Cached list returned by GetMnemonicItems, kept between calls and disposed with the tag.
        /// </summary>
        private MnemonicItems mnemonicItems;

        #endregion PRIVATE FIELD

        #region PUBLIC PROPERTY

        public bool IsOpen
        {
            get
            {
                return this.GetImpl().IsOpen;
            }
            // Opening takes effect only with an engine whose SmartTagManager reports smart tags
            // enabled: the menu is built first so the popup has items, then the view becomes
            // visible before the popup opens. Every other call, including a true request while
            // smart tags are disabled, collapses the view and passes the value to the popup as it
            // is.
            set
            {
                if (value == true && this.Engine != null && this.Engine.SmartTagManager.IsEnabledSmartTag)
                {
                    this.CreateMenu();
                    this.Visibility = AttrType.Visibility.Visible;

                    this.GetImpl().IsOpen = value;
                }
                else
                {
                    this.Visibility = AttrType.Visibility.Collapsed;

                    this.GetImpl().IsOpen = value;
                }
            }
        }

        public FlowDirection FlowDirection
        {
            get
            {
                return this.GetImpl().FlowDirection;
            }

            set
            {
                this.GetImpl().FlowDirection = value;
            }
        }

        public ObservableCollection<MenuItemBase> Items
        {
            get
            {
                // Created on first access and hooked to items_CollectionChanged, so every later
                // Add, Insert or RemoveAt on it is mirrored into the popup's native item list at
                // the same index.
                if (this.items == null)
                {
                    this.items = new ObservableCollection<MenuItemBase>();
                    this.items.CollectionChanged += this.items_CollectionChanged;
                }
                return this.items;
            }
        }

        public double VerticalOffset
        {
            get
            {
                return this.GetImpl().VerticalOffset;
            }
            set
            {
                this.GetImpl().VerticalOffset = value;
            }
        }

        public double HorizontalOffset
        {
            get
            {
                return this.GetImpl().HorizontalOffset;
            }
            set
            {
                this.GetImpl().HorizontalOffset = value;
            }
        }

        public FontFamily FontFamily
        {
            get
            {
                return this.GetImpl().FontFamily;
            }

            set
            {
                this.GetImpl().FontFamily = value;
            }
        }

        public UIElement PlacementTarget
        {
            get
            {
                return this.GetImpl().PlacementTarget;
            }

            set
            {
                this.GetImpl().PlacementTarget = value;
            }
        }

        public Rect PlacementRectangle
        {
            get
            {
                return this.GetImpl().PlacementRectangle;
            }
            set
            {
                this.GetImpl().PlacementRectangle = value;
            }
        }

        public PlacementMode Placement
        {
            get
            {
                return this.GetImpl().Placement;
            }

            set
            {
                this.GetImpl().Placement = value;
            }
        }

        public bool IsAutoPosition
        {
            get
            {
                return this.GetImpl().IsAutoPosition;
            }

            set
            {
                this.GetImpl().IsAutoPosition = value;
            }
        }

        public bool IsAutoClosed
        {
            get
            {
                return this.GetImpl().IsAutoClosed;
            }
            set
            {
                this.GetImpl().IsAutoClosed = value;
            }
        }
        #endregion PUBLIC PROPERTY

        #region CONSTRUCTOR
        public SmartTag(Engine engine)
            : base(engine)
        {
        }

        #endregion CONSTRUCTOR

        #region PUBLIC METHOD

        /// <summary>
        /// Dispose需要保证可以被多次调用
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The flag is set only after base.Dispose returns, so a second call returns here
            // without disposing items or the popup again.
            if (this.disposed)
            {
                return;  //防止重复释放
            }
            // Events are unhooked first, while items and impl still refer to the objects they were
            // attached to; the fields are nulled afterwards.
            if (disposing)
            {
                this.UnregisterEvent();
                this.XmlText = null;
                this.XmlTextBackup = null;
                this.LazyViewCreater = null;
                if (this.children != null)
                {
                    this.children.Clear();
                    this.children = null;
                }
                if (this.items != null)
                {
                    // Each menu item is disposed before the list is cleared; clearing is not
                    // mirrored into the popup because the collection handler was detached above.
                    foreach (MenuItemBase item in this.items)
                    {
                        item.Dispose();
                    }
                    this.items.Clear();
                    this.items = null;
                }
                if (this.mnemonicItems != null)
                {
                    this.mnemonicItems.Dispose();
                    this.mnemonicItems = null;
                }
                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.items != null)
            {
                this.items.CollectionChanged -= this.items_CollectionChanged;
            }
            if (this.impl != null)
            {
                this.impl.KeyDown -= this.impl_KeyDown;
                this.impl.Opened -= this.impl_Opened;
                this.impl.Closed -= this.impl_Closed;
            }
        }

        /// <summary>
        /// Builds the menu first when markup is pending, then walks the items in order, checking
        /// each item's own Id before its subtree, so the first depth-first match wins. A
        /// WidgetMenuItem match returns the wrapped widget rather than the wrapper. An empty id or
        /// an unbuilt menu yields null.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (!string.IsNullOrEmpty(this.XmlText))
            {
                this.CreateMenu();
            }
            if (string.IsNullOrEmpty(id) || this.items == null)
            {
                return null;
            }
            foreach (MenuItemBase item in this.items)
            {
                if (item.Id == id)
                {
                    if (item is WidgetMenuItem)
                    {
                        return (item as WidgetMenuItem).Widget;
                    }
                    return item;
                }
                if (descendant)
                {
                    ITalretecView tmp = item.Find(id, descendant);
                    if (tmp != null)
                    {
                        return tmp;
                    }
                }
            }
            return null;
        }
        public MenuItemBase FindMenuItem(string id, bool descendant)
        {
            if (!string.IsNullOrEmpty(this.XmlText))
            {
                this.CreateMenu();
            }
            if (string.IsNullOrEmpty(id) || this.items == null)
            {
                return null;
            }
            // Unlike Find, this searches Children rather than Items, and only the children that
            // are MenuItemBase; other child views are skipped without being searched.
            if (this.Children != null)
            {
                foreach (MenuItemBase item in this.Children.OfType<MenuItemBase>())
                {
                    if (item.Id == id)
                    {
                        return item;
                    }
                    if (descendant)
                    {
                        MenuItemBase tmp = item.FindMenuItem(id, descendant);
                        if (tmp != null)
                        {
                            return tmp;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The result is an index into Items, which matches the popup's native list because of the
        /// mirroring. A widget is found either as the item itself or as the widget wrapped by a
        /// WidgetMenuItem; null, an unbuilt menu or no match gives -1.
        /// </summary>
        public int FindIndex(Widget widget)
        {
            if (!string.IsNullOrEmpty(this.XmlText))
            {
                this.CreateMenu();
            }
            if (widget == null || this.items == null)
            {
                return -1;
            }

            for (int i = 0; i < this.items.Count; i++)
            {
                if (this.items[i] == widget || (this.items[i] is WidgetMenuItem && (this.items[i] as WidgetMenuItem).Widget == widget))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Items are refreshed only while the tag is visible and its popup is open, so a closed tag
        /// never passes the flag down.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.Visibility != AttrType.Visibility.Visible)
            {
                return;
            }

            if (this.IsOpen)
            {
                if (this.items == null)
                {
                    return;
                }
                foreach (MenuItemBase item in this.items)
                {
                    item.Update(flag);
                }
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        #endregion PUBLIC METHOD

        #region ILazyView 成员

        public string XmlTextBackup
        {
            get;
            set;
        }

        public string XmlText
        {
            get
            {
                return this.xmlText;
            }

            set
            {
                this.xmlText = value;
            }
        }

        public ILazyViewCreater LazyViewCreater
        {
            get;
            set;
        }

        public List<View> Children
        {
            get
            {
                if (this.children == null)
                {
                    this.children = new List<View>();
                }
                return this.children;
            }
        }

        public Talretec.Controls.ContainerType ContainerType
        {
            get
            {
                return Controls.ContainerType.SmartTag;
            }
        }
        public MnemonicItems GetMnemonicItems()
        {
            return this.GetMnemonicItems(true);
        }
        /// <summary>
        /// The list is created once and reused; with reset it is emptied and refilled from
        /// Children, otherwise the previous contents are returned unchanged. The parameterless
        /// overload always resets.
        /// </summary>
        public MnemonicItems GetMnemonicItems(bool reset)
        {
            if (this.mnemonicItems == null)
            {
                this.mnemonicItems = new MnemonicItems(true);
            }

            if (reset)
            {
                this.mnemonicItems.Clear();
                this.mnemonicItems.AddRange(this.Children);
            }
            return this.mnemonicItems;
        }
        #endregion ILazyView 成员

        #region PRIVATE METHOD

        /// <summary>
        /// Keys pressed inside the popup are routed to the current frame's mnemonic processing; the
        /// event counts as handled only when that call returns true.
        /// </summary>
        private void impl_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = this.Engine.FrameSite.CurrentFrame.ProcessMnemonic(e);
        }

        private void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only single-item Add and Remove changes are mirrored: Add puts the native element of
            // the first new item at NewStartingIndex, and Remove drops the native element at
            // OldStartingIndex. Replace, Move and Reset fall to the default branch and leave the
            // popup's list untouched, so the two lists stay aligned through Add, Insert and
            // RemoveAt.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.GetImpl().Items.Insert(e.NewStartingIndex, ((MenuItemBase)e.NewItems[0]).GetNativeImpl());
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.GetImpl().Items.RemoveAt(e.OldStartingIndex);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Creates the popup on first use and subscribes its KeyDown, Opened and Closed events;
        /// UnregisterEvent detaches the same three handlers.
        /// </summary>
        private SmartTagImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new SmartTagImpl(this.Engine);
                this.impl.KeyDown += this.impl_KeyDown;
                this.impl.Opened += this.impl_Opened;
                this.impl.Closed += this.impl_Closed;
            }
            return this.impl;
        }

        private void impl_Opened(object sender, EventArgs e)
        {
        }

        private void impl_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wraps the widget with MenuItemBase.ToMenuItem and makes this tag its parent. A Button is
        /// also marked as living in a SmartTag container. The item is then appended through Items,
        /// so its native element is added to the popup as well.
        /// </summary>
        public void Add(Widget widget)
        {
            MenuItemBase item = MenuItemBase.ToMenuItem(widget);
            item.Parent = this;  //设置父级

            if (item is Button)
            {
                (item as Button).ContainerType = this.ContainerType;
            }

            item.Width = -2;
            this.Items.Add(item);
        }
        /// <summary>
        /// Same preparation as Add, but places the item at index; an index past Count makes
        /// ObservableCollection.Insert throw ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, Widget widget)
        {
            MenuItemBase item = MenuItemBase.ToMenuItem(widget);
            item.Parent = this;  //设置父级

            if (item is Button)
            {
                (item as Button).ContainerType = this.ContainerType;
            }
            item.Width = -2;
            this.Items.Insert(index, item);
        }


        /// <summary>
        /// Returns null when the list was never created or pos is at or beyond Count.
        /// </summary>
        public MenuItemBase GetAt(int pos)
        {
            if (this.items == null)
            {
                return null;
            }
            if (this.items.Count <= pos)
            {
                return null;
            }
            return this.items[pos];
        }

        /// <summary>
        /// Removing from Items first lets the collection handler drop the matching native element;
        /// the item is disposed only after it has left both lists. An index at or beyond Count, or
        /// an unbuilt list, is ignored.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (this.items == null || this.items.Count <= index)
            {
                return;
            }
            MenuItemBase item = this.Items[index];
            this.Items.RemoveAt(index);
            item.Dispose();
        }

        /// <summary>
        /// Once Add has created Items, the early return stops a rebuild; null markup means there is
        /// nothing to build.
        /// </summary>
        private void CreateMenu()
        {
            if (this.items != null || this.XmlText == null)
            {
                return;
            }

            // LazyViewCreater is called here without a null check, so it must be set before the
            // menu is built; it produces the child views for this container.
            this.LazyViewCreater.CreateChildViews(this, this.ContainerType);
            // The children's mnemonics are updated through a temporary list that is disposed at
            // the end of the block; the cached mnemonicItems field is not used.
            using (MnemonicItems mnemonicItems = new MnemonicItems(true))
            {
                mnemonicItems.AddRange(this.Children);
                mnemonicItems.UpdateMnemonics(false);
            }
            // Only Widget children become menu items; other views stay in Children alone.
            foreach (View view in this.Children)
            {

                if (view is Widget)
                {
                    this.Add(view as Widget);
                }
            }
        }

        /// <summary>
        /// Opens the submenu of the first child button that has items and is either a Combo button
        /// or a TwoPart button outside a MainMenuImpl logical tree, then returns true; later
        /// buttons are not checked. Returns false when no child qualifies.
        /// </summary>
        public bool SubmenuOpen()
        {
            foreach (View view in Children)
            {
                if (view is Button)
                {
                    ButtonImpl buttonImpl = view.GetNativeImpl() as ButtonImpl;
                    if (buttonImpl != null && buttonImpl.HasItems)
                    {
                        ButtonStyle buttonStyle = buttonImpl.ButtonStyle;
                        if (buttonStyle == ButtonStyle.Combo || (buttonStyle == ButtonStyle.TwoPart && Util.FindLogicalRoot<MainMenuImpl>(buttonImpl) == null))
                        {
                            buttonImpl.IsSubmenuOpen = true;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when any child button with items currently has its submenu open.
        /// </summary>
        public bool IsSubmenuOpen()
        {
            foreach (View view in Children)
            {
                if (view is Button)
                {
                    ButtonImpl buttonImpl = view.GetNativeImpl() as ButtonImpl;
                    if (buttonImpl != null && buttonImpl.HasItems && buttonImpl.IsSubmenuOpen)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion PRIVATE METHOD
    }
}
